/*
 * Slides a UI element across in a loop: each enable resets it to startPosition and runs Fly, which
 * moves it to endPosition, snaps it back and repeats after 5 to 10 random seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CanvasElements : MonoBehaviour 
{
    [Header("Position variables")]
    public float startPosition;
    public float endPosition;
    public float speed;
    public float startDelay;

    private RectTransform obj;
    private bool hasWaited;

    IEnumerator Fly()
    {
        // startDelay applies once only; later passes and re-enables skip it.
        if (!hasWaited)
        {
            hasWaited = true;
            yield return new WaitForSeconds(startDelay);
        }

        // MoveTowards lands exactly on the target once it is within one step, so this equality
        // test ends.
        while (obj.anchoredPosition.x != endPosition)
        {
            obj.anchoredPosition = Vector3.MoveTowards(obj.anchoredPosition, new Vector3(endPosition, obj.anchoredPosition.y, 0), speed * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
        obj.anchoredPosition = new Vector3(startPosition, obj.anchoredPosition.y, 0);
        yield return new WaitForSeconds(Random.Range(5f, 10f));
        StartCoroutine(Fly());
    }

    void OnEnable()
    {
        obj = this.gameObject.GetComponent<RectTransform>();
        obj.anchoredPosition = new Vector3(startPosition, obj.anchoredPosition.y, 0);

        StartCoroutine(Fly());
    }
}
