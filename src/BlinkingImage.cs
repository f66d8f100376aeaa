/*
 * Makes a UI Image blink without end once StartAnimation is called: the next Update on an active
 * object reads the current color and starts a chain in which FadeIn and FadeOut hand over to each
 * other.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BlinkingImage : MonoBehaviour 
{
    private Color spriteColor;
    private bool isStarted;

	void Update () 
    {
	    if (isStarted && gameObject.activeSelf)
        {
            isStarted = false;
            spriteColor = GetComponent<Image>().color;

            StartCoroutine(FadeIn());
        }
	}

    public void StartAnimation()
    {
        isStarted = true;
    }

    IEnumerator FadeIn()
    {
        // Alpha changes by 0.01 per frame, so a full fade from 0 to 1 takes about 100 frames.
        while (spriteColor.a < 1)
        {
            spriteColor = new Color(spriteColor.r, spriteColor.g, spriteColor.b, spriteColor.a + 0.01f);
            GetComponent<Image>().color = spriteColor;
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(FadeOut());
    }

    IEnumerator FadeOut()
    {
        while (spriteColor.a > 0)
        {
            spriteColor = new Color(spriteColor.r, spriteColor.g, spriteColor.b, spriteColor.a - 0.01f);
            GetComponent<Image>().color = spriteColor;
            yield return new WaitForEndOfFrame();
        }

        StartCoroutine(FadeIn());
    }
}
