/*
 * On the first "Vehicle" to enter the trigger, plays the tree's SpriteAnimator with the fall
 * sound, then deactivates the blocker 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeFallingTrigger : MonoBehaviour
{
    [Header("Animation Elements")]
    public SpriteAnimator tree;
    public GameObject blocker;

    private bool isStarted;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            StartCoroutine(FinishAnimation());
        }
    }

    IEnumerator FinishAnimation()
    {
        tree.Play();
        SoundManager.instance.PlaySound(SoundManager.instance.TreeFallSound);
        yield return new WaitForSeconds(0.3f);
        blocker.SetActive(false);
    }
}
