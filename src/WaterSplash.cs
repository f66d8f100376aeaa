/*
 * Plays a splash where an object tagged Player enters the water trigger. The splash object is
 * moved to the x of the nearest point on this collider's bounds and keeps its own y. It is shown
 * with the splash sound for 1.2 seconds, then hidden, and its SpriteAnimator is stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterSplash : MonoBehaviour
{
    [Header("Animation Elements")]
    public GameObject waterAnimation;

    private bool isStarted;
    private Vector3 splashPosition;
    private Vector3 collisionPoint;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (!isStarted)
        {
            if (other.gameObject.tag == "Player")
            {
                isStarted = true;
                collisionPoint = GetComponent<Collider2D>().bounds.ClosestPoint(other.transform.position);
                splashPosition = new Vector3(collisionPoint.x, waterAnimation.transform.position.y, 0);
                waterAnimation.transform.position = splashPosition;
                StartCoroutine(FinishAnimation());
            }
        }
    }

    IEnumerator FinishAnimation()
    {
        waterAnimation.SetActive(true);
        SoundManager.instance.PlaySound(SoundManager.instance.SplashSound);
        yield return new WaitForSeconds(1.2f);
        waterAnimation.SetActive(false);
        waterAnimation.GetComponent<SpriteAnimator>().Stop();
        // Clearing the flag lets a later entry splash again; entries during the 1.2 seconds are
        // ignored.
        isStarted = false;
    }
}
