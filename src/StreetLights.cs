/*
 * Shows the lit sprite while the object tagged Player is less than 5 units away horizontally, and
 * the unlit one otherwise, checked every frame.
 */
using UnityEngine;

public class StreetLights : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite lightsOn;
    public Sprite lightsOff;

    private Transform player;
    private SpriteRenderer lights;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        lights = this.gameObject.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (Mathf.Abs(this.gameObject.transform.position.x - player.position.x) < 5)
        {
            lights.sprite = lightsOn;
        }
        else
        {
            lights.sprite = lightsOff;
        }
    }
}
