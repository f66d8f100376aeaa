/*
 * Turns off the elevator's BoxCollider2D when a Player-tagged collider enters this trigger, then
 * turns it back on two seconds later.
 */
using UnityEngine;

public class ElevatorScript : MonoBehaviour
{
    public GameObject elevator;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            elevator.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            Invoke("EnableTrigger", 2);
        }
    }

    void EnableTrigger()
    {
        elevator.gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }
}
