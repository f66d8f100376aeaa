/*
 * Moves the sprite once on Awake so that its x sits at a camera-relative spot, keeping its y and
 * z. That spot is the left screen edge, the right screen edge or the screen centre, shifted by an
 * offset taken from the sprite's width or from a custom value. The borders are measured at the
 * object's own depth from Camera.main, so the spot matches the visible screen edge even with a
 * perspective camera.
 */
using UnityEngine;

public class DynamicObjectPositioning : MonoBehaviour
{
    private Vector3 leftBorder;
    private Vector3 rightBorder;
    private Vector3 center;
    private Vector3 newXPosition;
    private Vector3 objectSize;
    private float distance;
    private float offset;


    public Edge edge;
    public OffsetSize offsetSize;
    public float customOffset;
    public enum Edge
    {
        original = 0,
        leftEdge = 1,
        rightEdge = 2,
        centerLeft = 3,
        centerRight = 4
    };

    public enum OffsetSize
    {
        center = 0,
        thirdSize = 1,
        halfSize = 2,
        twoThirdsSize = 3,
        fullSize = 4,
        doubleSize = 5,
        custom = 6
    }

    void Awake()
    {
        JustDoIt();
    }

    void JustDoIt()
    {
        //uses gameobjects z value as default z value
        distance = gameObject.transform.position.z - Camera.main.transform.position.z;

        //creates vector to get coordinates from
        var vec = new Vector3(0, 0, distance);

        //Get Screen borders in world coordinates
        leftBorder = Camera.main.ViewportToWorldPoint(vec);
        vec = new Vector3(1, 0, distance);
        rightBorder = Camera.main.ViewportToWorldPoint(vec);
        vec = new Vector3(0.5f, 0, distance);
        center = Camera.main.ViewportToWorldPoint(vec);

        //get size of game object
        objectSize = gameObject.GetComponent<SpriteRenderer>().bounds.size;

        //create offset if wanted
        if (offsetSize == OffsetSize.halfSize)
        {
            // Example: a sprite 3 units wide with leftEdge and halfSize gets an offset of 1.5, so
            // its x ends up 1.5 units right of the left border.
            offset = objectSize.x / 2;
        }
        else if (offsetSize == OffsetSize.thirdSize)
        {
            offset = objectSize.x / 3;
        }
        else if (offsetSize == OffsetSize.twoThirdsSize)
        {
            offset = objectSize.x * 2 / 3;
        }
        else if (offsetSize == OffsetSize.fullSize)
        {
            offset = objectSize.x;
        }
        else if (offsetSize == OffsetSize.doubleSize)
        {
            offset = objectSize.x * 2;
        }
        else if (offsetSize == OffsetSize.center)
        {
            offset = 0;
        }
        else if (offsetSize == OffsetSize.custom)
        {
            // This is negated, so a positive customOffset shifts the object the opposite way to
            // the size-based offsets.
            offset = -customOffset;
        }

        if (edge == Edge.leftEdge) //left edge
        {
            newXPosition = new Vector3(leftBorder.x + offset, gameObject.transform.position.y, gameObject.transform.position.z);
        }
        else if (edge == Edge.rightEdge) //right edge
        {
            newXPosition = new Vector3(rightBorder.x - offset, gameObject.transform.position.y, gameObject.transform.position.z);
        }
        else if (edge == Edge.centerLeft) // a bit left from center
        {
            // With OffsetSize.center the offset is 0, so centerLeft and centerRight both put x
            // exactly at the screen centre.
            newXPosition = new Vector3(center.x - offset, gameObject.transform.position.y, gameObject.transform.position.z);
        }

        else if (edge == Edge.centerRight) // a bit right from center
        {
            newXPosition = new Vector3(center.x + offset, gameObject.transform.position.y, gameObject.transform.position.z);
        }
        else if (edge == Edge.original) //original
        {
            // The position is left unchanged, and the offset is ignored.
            newXPosition = gameObject.transform.position;
        }

        //set new position
        gameObject.transform.position = newXPosition;
    }
}
