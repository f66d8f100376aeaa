using UnityEngine;

/// <summary>
/// On-screen driving buttons, set by CameraControl. Each frame it finds which buttons the touches
/// are on, drives the vehicle and shows each button pressed or released.
/// </summary>
public class MobileControl : MonoBehaviour
{
    [Header("Buttons")]
    public BoxCollider2D forwardsBtn;
    public BoxCollider2D backwardsBtn;
    public CircleCollider2D tiltForwardsBtn;
    public CircleCollider2D tiltBackwardsBtn;

    SimpleControlVehicle vehicle;

    void Start()
    {
        vehicle = GetComponent<SimpleControlVehicle>();
    }

    void Update()
    {
        bool forwards = false;
        bool backwards = false;
        bool tiltForwards = false;
        bool tiltBackwards = false;

        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
            forwards |= forwardsBtn.OverlapPoint(point);
            backwards |= backwardsBtn.OverlapPoint(point);
            tiltForwards |= tiltForwardsBtn.OverlapPoint(point);
            tiltBackwards |= tiltBackwardsBtn.OverlapPoint(point);
        }

        // Forwards wins over backwards and tilting forwards over tilting backwards.
        vehicle.setHorizontalAxis(forwards ? 1 : backwards ? -1 : 0);
        vehicle.setVerticalAxis(tiltForwards ? 1 : tiltBackwards ? -1 : 0);

        ShowButton(forwardsBtn, forwards, ReferencesScript.instance.gasPressed, ReferencesScript.instance.gasReleased);
        ShowButton(backwardsBtn, backwards, ReferencesScript.instance.brakePressed, ReferencesScript.instance.brakeReleased);
        ShowButton(tiltForwardsBtn, tiltForwards, ReferencesScript.instance.upPressed, ReferencesScript.instance.upReleased);
        ShowButton(tiltBackwardsBtn, tiltBackwards, ReferencesScript.instance.downPressed, ReferencesScript.instance.downReleased);
    }

    void ShowButton(Collider2D button, bool pressed, Sprite pressedSprite, Sprite releasedSprite)
    {
        button.GetComponent<SpriteRenderer>().sprite = pressed ? pressedSprite : releasedSprite;
    }
}
