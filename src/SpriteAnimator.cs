using System.Collections;
using UnityEngine;

/// <summary>
/// Plays its sprite frames on the object's SpriteRenderer at fps frames per second. A looping
/// animation starts over; otherwise it stays on the last frame.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SpriteAnimator : MonoBehaviour
{
    [Header("Animation")]
    public Sprite[] frames;
    public int fps = 12;
    public bool loop;
    public bool playOnEnable;

    bool playing;

    public bool isPlaying
    {
        get { return playing; }
    }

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

    public void Stop()
    {
        StopAllCoroutines();
        playing = false;
        if (frames.Length > 0)
        {
            GetComponent<SpriteRenderer>().sprite = frames[0];
        }
    }

    IEnumerator PlayFrames()
    {
        playing = true;
        int frame = 0;
        while (frame < frames.Length)
        {
            GetComponent<SpriteRenderer>().sprite = frames[frame];
            yield return new WaitForSeconds(1f / fps);
            frame++;
            if (loop && frame == frames.Length)
            {
                frame = 0;
            }
        }
        playing = false;
    }
}
