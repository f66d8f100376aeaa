/*
 * When enabled through trigger, an entering vehicle turns off the terrain's edge collider, so it
 * stops touching that ground, and has its rotation disabled.
 */
using UnityEngine;

public class BoostVehicle : MonoBehaviour 
{
    public GameObject terrain;
    public float duration;
    public float maxSpeedMultiply;
    public bool trigger;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (trigger && other.gameObject.name.Contains("Vehicle"))
        {
            terrain.GetComponent<EdgeCollider2D>().enabled = false;
            other.gameObject.GetComponent<Player>().DisableRotation(); ;
        }
    }
}
