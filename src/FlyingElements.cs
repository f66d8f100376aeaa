/*
 * Flies a decorative object across in repeated passes at a random speed of 1 to 3 units per
 * second. With invert off it moves along x from coordX.y to coordX.x while the y target is redrawn
 * from coordY every step; with invert on the axes swap, so coordX holds y values and coordY holds
 * x values. After each pass it returns to its start coordinate and waits 5 to 10 random seconds.
 */
using UnityEngine;
using System.Collections;

public class FlyingElements : MonoBehaviour 
{
    public Vector2 coordX;
    public Vector2 coordY;

    public bool invert;
    public float startDelay;

    private bool hasWaited;
    private float speed;
    private Transform obj;

    void Start () 
    {
        obj = this.gameObject.transform;

	    // Fly first yields on its start delay, so the start position set just below is in place
	    // before the first move.
	    StartCoroutine(Fly());

        if (invert)
            obj.localPosition = new Vector3(Random.Range(coordY.y, coordY.x), coordX.y, 0);
        else
            obj.localPosition = new Vector3(coordX.y, Random.Range(coordY.y, coordY.x), 0);
	}

    IEnumerator Fly()
    {
        if (!hasWaited)
        {
            hasWaited = true;
            yield return new WaitForSeconds(startDelay);
        }

        speed = Random.Range(1f, 3f);

        if (!invert)
        {
            while (obj.localPosition.x != coordX.x)
            {
                obj.localPosition = Vector3.MoveTowards(obj.localPosition, new Vector3(coordX.x, Random.Range(coordY.y, coordY.x), 0), speed * Time.deltaTime);
                yield return new WaitForFixedUpdate();
            }
            obj.localPosition = new Vector3(coordX.y, Random.Range(0, 3f), 0);
            yield return new WaitForSeconds(Random.Range(5f, 10f));
            StartCoroutine(Fly());
        }
        else
        {
            while (obj.localPosition.y != coordX.x)
            {
                obj.localPosition = Vector3.MoveTowards(obj.localPosition, new Vector3(Random.Range(coordY.y, coordY.x), coordX.x, 0), speed * Time.deltaTime);
                yield return new WaitForFixedUpdate();
            }
            obj.localPosition = new Vector3(Random.Range(coordY.y, coordY.x), coordX.y, 0);
            yield return new WaitForSeconds(Random.Range(5f, 10f));
            StartCoroutine(Fly());
        }       
    }
}
