/*
 * On the first "Vehicle" to enter the trigger, joins the vehicle to the anchor's Rigidbody2D
 * through its HingeJoint2D and turns off its SimpleControlVehicle and engine sound. The rope
 * animation starts half a second later. After 5.5 more seconds the vehicle is unparented, the
 * joint is freed, Player gives back control and sound, and the anchor is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RopeScript : MonoBehaviour
{
    [Header("Animator")]
    public GameObject anchor;
    public Animator ropeAnimator;

    private bool isStarted;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            other.GetComponent<HingeJoint2D>().enabled = true;
            other.GetComponent<HingeJoint2D>().connectedBody = anchor.GetComponent<Rigidbody2D>();
            other.GetComponent<SimpleControlVehicle>().enabled = false;
            other.GetComponent<Player>().EnableEngineSound(false);

            StartCoroutine(FinishAnimation(other.gameObject));
        }
    }

    IEnumerator FinishAnimation(GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        ropeAnimator.SetBool("isStarted", true);
        yield return new WaitForSeconds(5.5f);
        other.gameObject.transform.SetParent(null);
        other.GetComponent<HingeJoint2D>().enabled = false;
        other.gameObject.GetComponent<Player>().EnableControls();
        other.GetComponent<Player>().EnableEngineSound(true);
        anchor.SetActive(false);
    }
}
