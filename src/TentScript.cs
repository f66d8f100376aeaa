/*
 * On the first "Vehicle" to enter the trigger, plays this object's SpriteAnimator and the tent
 * sound, and only that once.
 */
using UnityEngine;

public class TentScript : MonoBehaviour
{
    private bool isStarted;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            GetComponent<SpriteAnimator>().Play();
            SoundManager.instance.PlaySound(SoundManager.instance.TentSound);
        }
    }
}
