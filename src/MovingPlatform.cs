using UnityEngine;
/* Script to let GameObject which have this
script to move between Destination and Origin. */
public class MovingPlatform : MonoBehaviour
{

    // Public Variables
    [Header("Platform Variables")]
    public Transform DestinationSpot;
    public Transform OriginSpot;
    public float Speed;
    /// <summary>
    /// When true, the platform heads to OriginSpot. When false, it heads to DestinationSpot.
    /// </summary>
    public bool Switch; // Bool for swapping between Destination and Origin. Can be set with the inspector. The game object will start to move immediately if you try this!
    private Vector3 direction;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Speed is a distance per physics step, since it is not scaled by deltaTime. Reaching an end
    /// flips Switch. The == check works because MoveTowards lands exactly on the target.
    /// </summary>
    void FixedUpdate()
    {
        if (transform.position == DestinationSpot.position)
        {
            Switch = true;
        }

        if (transform.position == OriginSpot.position)
        {
            Switch = false;
        }

        if (Switch)
        {
            transform.position = Vector3.MoveTowards(transform.position, OriginSpot.position, Speed);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, DestinationSpot.position, Speed);
        }
    }
}
