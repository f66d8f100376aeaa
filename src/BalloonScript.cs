/*
 * Lifts a vehicle by balloon: the first vehicle to enter the trigger is hinged to the rope and
 * loses control and engine sound. Half a second later the balloon follows the path, and when the
 * flight ends the vehicle is freed.
 */
using UnityEngine;
using System.Collections;

public class BalloonScript : MonoBehaviour
{
    [Header("Animator")]
    public GameObject balloon;
    public GameObject rope;
    public Transform[] path;

    Hashtable ht = new Hashtable();
    private bool isStarted;

	void Start () 
    {
        // The 10-second tween time here must match the second wait in Disconnect, so the vehicle
        // is freed just as the flight ends.
        ht.Add("path", path);
        ht.Add("easetype", "linear");
        ht.Add("time", 10f);
	}
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name.Contains("Vehicle") && !isStarted)
        {
            isStarted = true;
            other.GetComponent<HingeJoint2D>().enabled = true;
            other.GetComponent<HingeJoint2D>().connectedBody = rope.GetComponent<Rigidbody2D>();
            other.GetComponent<SimpleControlVehicle>().enabled = false;
            other.GetComponent<Player>().EnableEngineSound(false);

            StartCoroutine(Disconnect(other.gameObject));
        }
    }

    IEnumerator Disconnect(GameObject player)
    {
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(balloon, ht);
        yield return new WaitForSeconds(10f);
        player.GetComponent<HingeJoint2D>().enabled = false;
        player.GetComponent<SimpleControlVehicle>().enabled = true;
        player.GetComponent<Player>().EnableEngineSound(true);
    }
}
