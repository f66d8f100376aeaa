/*
 * Moves each listed child left along its local x at speed units per second. Once a child is below
 * resetAt it goes back to startAt, so the strip repeats endlessly; SetSpeed changes the rate for
 * every child.
 */
using UnityEngine;

public class MovingLayer : MonoBehaviour
{
    [System.Serializable]
    public class MovingObject
    {
        public Transform transform;
        public float startAt;
        public float resetAt;
    }

    public MovingObject[] childs;
    Vector3 position;

    private float speed = 1;

    void Start()
    {
    }

    void Update()
    {
        foreach (MovingObject child in childs)
        {
            if (child != null)
            {
                // The jump back takes the place of that frame's move, so the child does not shift
                // left on the frame it resets.
                if (child.transform.localPosition.x < child.resetAt)
                {
                    child.transform.localPosition = new Vector3(child.startAt, child.transform.localPosition.y, child.transform.localPosition.z);
                }
                else
                {
                    child.transform.localPosition = new Vector3(child.transform.localPosition.x - speed * Time.deltaTime, child.transform.localPosition.y, child.transform.localPosition.z);
                }
            }
        }
    }

    public void SetSpeed(float newSpeed)
    {
        speed = newSpeed;
    }
}
