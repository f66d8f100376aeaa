/*
 * Plays the plane fly-over again and again: it waits a random 20 to 34 seconds, sets isStarted and
 * plays the sound, clears the flag 3.1 seconds later and then starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlaneScript : MonoBehaviour
{
    public Animator planeAnimator;

    float delay;

    void Start()
    {
        delay = Random.Range(20, 35);
        StartCoroutine(StartAnimation());
    }

    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(delay);
        planeAnimator.SetBool("isStarted", true);
        SoundManager.instance.PlaySound(SoundManager.instance.PlaneSound);
        yield return new WaitForSeconds(3.1f);
        planeAnimator.SetBool("isStarted", false);

        delay = Random.Range(20, 35);
        StartCoroutine(StartAnimation());
    }
}
