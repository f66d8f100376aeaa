using System.Collections;
using UnityEngine;

/// <summary>
/// Plays its sprite frames once on the object's SpriteRenderer at fps frames per second and stays
/// on the last one.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimator : MonoBehaviour
{
    [Header("Animation")]
    public Sprite[] frames;
    public int fps = 12;
    public bool playOnEnable;

    void OnEnable()
    {
        if (playOnEnable)
        {
            Play();
        }
    }

    public void Play()
    {
        StopAllCoroutines();
        StartCoroutine(PlayFrames());
    }

    // Stops and shows the first frame again.
    public void Stop()
    {
        StopAllCoroutines();
        if (frames.Length > 0)
        {
            GetComponent<SpriteRenderer>().sprite = frames[0];
        }
    }

    IEnumerator PlayFrames()
    {
        for (int frame = 0; frame < frames.Length; frame++)
        {
            GetComponent<SpriteRenderer>().sprite = frames[frame];
            yield return new WaitForSeconds(1f / fps);
        }
    }
}
