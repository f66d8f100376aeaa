/*
 * Starts the lifter animation and sound the first time an object whose name contains "Vehicle"
 * enters the trigger. After 3 seconds it detaches the plank and makes its Rigidbody2D dynamic, so
 * physics moves it from then on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LifterScript : MonoBehaviour
{
    [Header("Animator")]
    public Animator lifterAnimator;
    public GameObject plank;

    private bool isStarted;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            lifterAnimator.SetBool("isStarted", true);
            SoundManager.instance.PlaySound(SoundManager.instance.LifterSound);
            StartCoroutine(FinishAnimation());
        }
    }

    IEnumerator FinishAnimation()
    {
        yield return new WaitForSeconds(3);
        plank.transform.SetParent(null);
        plank.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }
}
