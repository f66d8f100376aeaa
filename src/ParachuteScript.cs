/*
 * On the first "Vehicle" to enter the trigger, hangs the vehicle from the parachute with its
 * HingeJoint2D, mutes its engine and disables its SimpleControlVehicle. Half a second later it
 * moves the parachute object along the path with iTween, and 12 seconds after that it frees the
 * joint and gives back sound and control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParachuteScript : MonoBehaviour
{
    [Header("Animator")]
    public GameObject parachuteAnimator;
    public GameObject parachute;
    public Transform[] path;

    private bool isStarted;
    /// <summary>
    /// The iTween arguments are built once in Start; the 12-second time equals the wait in
    /// FinishAnimation before release.
    /// </summary>
    Hashtable ht = new Hashtable();

    void Start()
    {
        ht.Add("path", path);
        ht.Add("easetype", "linear");
        ht.Add("time", 12F);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            other.GetComponent<HingeJoint2D>().enabled = true;
            other.GetComponent<HingeJoint2D>().connectedBody = parachute.GetComponent<Rigidbody2D>();
            other.gameObject.GetComponent<Player>().EnableEngineSound(false);
            other.GetComponent<SimpleControlVehicle>().enabled = false;

            StartCoroutine(FinishAnimation(other.gameObject));
        }
    }

    IEnumerator FinishAnimation(GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(parachuteAnimator, ht);
        yield return new WaitForSeconds(12);
        other.GetComponent<HingeJoint2D>().enabled = false;
        other.gameObject.GetComponent<Player>().EnableEngineSound(true);
        other.GetComponent<SimpleControlVehicle>().enabled = true;
    }
}
