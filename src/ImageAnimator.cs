/*
 * Animates a UI Image by swapping its sprite through a clip's frames. Play picks a clip by index
 * or name, and PerformPlay stops all coroutines and starts ChangeSprite. ChangeSprite shows one
 * frame, waits 1/fps seconds, steps the shared iFrame and starts a new ChangeSprite for the next
 * frame, so playback is a chain of coroutines. iFrame, pong, bPlaying and iLastAnimation carry
 * state between the links of that chain; switching clips, Stop and Pause each reset parts of it.
 * OnEnable finds the Image and may auto-play, and OnDisable stops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Handles animating UI Image. Swaps between Sprites from a List (array) of sprites at a specified framerate.
/// </summary>

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class ImageAnimator : MonoBehaviour
{

    [System.Serializable]
    public class ImageAnimation
    {
        public string animName;
        public Sprite[] images;
        public WrapMode wrapMode;
        /// <summary>
        /// Each frame is held for 1/fps seconds, so 10 gives 0.1 s; 0 makes the delay infinite, so
        /// the first frame stays.
        /// </summary>
        public int fps;
    }

	/// <summary>
	/// If a clip defers here and this is also Default, the clip stops on its last frame like Once.
	/// </summary>
	public WrapMode defaultWrapMode ;

    public bool bPlayOnStart = true;

    public int iPlayOnStartIndex = 0;

    public ImageAnimation[] animList;

    /// <summary>
    /// Index of the next frame to show. Between frames it can sit at -1 or at the clip length until
    /// the wrap check in ChangeSprite brings it back in range.
    /// </summary>
    public int iFrame = 0;
    bool bPlaying = false;
    bool bPaused = false;
    bool bChangingFrame = false;
    /// <summary>
    /// Starting a different clip resets iFrame and pong. Starting this same one continues from the
    /// current iFrame.
    /// </summary>
    int iLastAnimation = 0;
    Image mainsprite;

    bool pong = false;   // flip frame go backward



    public void Play()
    {
        PerformPlay(0);
    }

    /// <summary>
    /// Plays the first clip whose name matches exactly; an unknown name does nothing.
    /// </summary>
    public void Play(string anim)
    {
        for (int a = 0; a < animList.Length; a++)
        {
            if (animList[a].animName == anim)
            {
                PerformPlay(a);
                break;
            }
        }
    }

    public void Play(int animIndex)
    {
        PerformPlay(animIndex);
    }

    public void PlayByName(string anim)
    {
        for (int a = 0; a < animList.Length; a++)
        {
            if (animList[a].animName == anim)
            {
                PerformPlay(a);
                break;
            }
        }
    }

    void PerformPlay(int animIndex)
    {
        // Restarts only when the clip changes or nothing is playing, so repeated Play calls for
        // the running clip do not reset it. StopAllCoroutines ends the old chain before the new
        // one starts.
        if (animIndex != iLastAnimation || bPaused || !bPlaying)
        {
            StopAllCoroutines();
            StartCoroutine(ChangeSprite(animIndex));
        }
    }

    /// <summary>
    /// Shows one frame per call, with no timing and no wrap mode: each call steps one frame and
    /// goes back to 0 past the end. It relies on mainsprite, which OnEnable sets.
    /// </summary>
    public void EditorPlay(int animIndex)
    {
        ImageAnimation spriteAnim = animList[animIndex];
        if (animIndex != iLastAnimation)
        {
            iLastAnimation = animIndex;
            bChangingFrame = false;
            iFrame = 0;
        }

        if (!bChangingFrame)
        {
            bChangingFrame = true;
            bPlaying = true;

            if (iFrame >= spriteAnim.images.Length)
            {
                iFrame = 0;
            }

            mainsprite.sprite = spriteAnim.images[iFrame];
            bChangingFrame = false;
            iFrame++;
        }

    }

    protected IEnumerator ChangeSprite(int animIndex)
    {
        ImageAnimation spriteAnim = animList[animIndex];

		// A clip left at WrapMode.Default uses defaultWrapMode instead.
		WrapMode wrap = (spriteAnim.wrapMode == WrapMode.Default) ? defaultWrapMode : spriteAnim.wrapMode;

        bool playNext = true;

        if (animIndex != iLastAnimation)
        {
            iLastAnimation = animIndex;
            bChangingFrame = false;
            iFrame = 0;
            pong = false;
        }

        // A call that arrives while a frame of the same clip is still showing does nothing.
        if (!bChangingFrame)
        {
            bChangingFrame = true;
            bPlaying = true;

            // The wrap check runs on the index left by the previous step. For example, PingPong
            // with 4 images shows 0,1,2,3; then iFrame 4 becomes 2 and runs back through 2,1,0;
            // then -1 becomes 1 and it runs forward again.
            if ((!pong && iFrame >= spriteAnim.images.Length) || (pong && iFrame <= -1))
            {
                switch (wrap)
                {
                    case WrapMode.Default:
                    case WrapMode.Once:         // same value as WrapMode.Clamp
                    case WrapMode.ClampForever:
                        // Stop on last frame
                        iFrame = spriteAnim.images.Length - 1;  // keep to last
                        // The last frame is shown once more and no further run starts. Only
                        // ClampForever still counts as playing; the others stop and play again
                        // from frame 0.
                        playNext = false;
                        break;
                    case WrapMode.Loop:
                        iFrame = 0;
                        break;
                    case WrapMode.PingPong:
                        // move the last one on: (length - 1) + 1
                        // if length is 1 it's the same, no matter we keep it to the last
                        if (!pong)
                        {
                            iFrame = (spriteAnim.images.Length > 1) ? (spriteAnim.images.Length - 2) : (spriteAnim.images.Length - 1);
                            pong = true; // flip to backward
                        }
                        else
                        {
                            iFrame = (spriteAnim.images.Length > 1) ? 1 : 0;
                            pong = false;  // flip to forward
                        }                      
                        break;
                }
            }

            mainsprite.sprite = spriteAnim.images[iFrame];

            yield return new WaitForSeconds(1f / spriteAnim.fps);

            bChangingFrame = false;

            iFrame += (pong)? -1 : 1;

            // Ending the chain needs only StopAllCoroutines, as in Stop, Pause and PerformPlay.
            if (playNext)
                StartCoroutine(ChangeSprite(animIndex));
            else if (wrap != WrapMode.ClampForever)
            {
                bPlaying = false;
                iFrame = 0;
            }
        }
    }

    public void Stop()
    {
        StopAllCoroutines();
        iFrame = 0;
        bPlaying = false;
        bPaused = false;
        bChangingFrame = false;
        // reset pong anyway
        pong = false;
    }

    /// <summary>
    /// Unlike Stop, this keeps iFrame, so playing the same clip again resumes from that frame,
    /// moving forward.
    /// </summary>
    public void Pause()
    {
        StopAllCoroutines();
        bPlaying = false;
        bPaused = false;
        bChangingFrame = false;
        // reset pong anyway
        pong = false;
    }

    /// <summary>
    /// Name of the clip last started. It stays set after Stop, and before anything has played it is
    /// clip 0's name.
    /// </summary>
    public string Playing()
    {
        return animList[iLastAnimation].animName;
    }

    public bool isPlaying
    {
        get { return bPlaying; }
    }

    public int GetAnimationIndex(string requestedAnimationName)
    {
        for (int a = 0; a < animList.Length; a++)
        {
            if (animList[a].animName == requestedAnimationName)
            {
                return a;
            }
        }

        Debug.LogError("No animation \"" + requestedAnimationName + "\" found.");
        return -1;
    }

    /// <summary>
    /// Returns an empty string and logs an error for any index outside 0..length-1.
    /// </summary>
    public string GetAnimationName(int requestedAnimationIndex)
    {
        if (requestedAnimationIndex <= animList.Length - 1 && requestedAnimationIndex >= 0)
        {
            // This index was found.
            return animList[requestedAnimationIndex].animName;
        }
        else if (requestedAnimationIndex < 0 || requestedAnimationIndex > animList.Length - 1)
        {
            Debug.LogError("Requested index is out of range");
        }

        // Selected index appears to be out of range.
        return string.Empty;
    }

    void OnEnable()
    {
        // GetComponentInChildren checks this object first, and RequireComponent puts an Image
        // here.
        mainsprite = GetComponentInChildren<UnityEngine.UI.Image>();
        if (bPlayOnStart) Play(iPlayOnStartIndex);
    }

    void OnDisable()
    {
        // Because this stops playback, enabling again starts the clip over from frame 0.
        Stop();
    }
}
