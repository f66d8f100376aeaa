/*
 * Runs the splash screen. It starts loading the target scene in the background with activation
 * held back, shows a hint, fades in an overlay, shows a loading indicator, and then reveals a
 * start button. Clicking the button shows the entrance interstitial and lets the loaded scene
 * activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class SimpleHideSplash : MonoBehaviour
{
    [Header("Splash Screen Elements")]
    public Image overlay;
    public GameObject loading;
    public GameObject startButton;
    public TextMeshProUGUI hintText;

    AsyncOperation async;
	
	void Start ()
    {
        overlay.canvasRenderer.SetAlpha(0f);
        hintText.text = string.Empty;
        DataStorage.current.sceneToLoad = ReferencesScript.MAIN_SCENE;
        StartCoroutine(ChangeScene());
    }
	
	public IEnumerator ChangeScene()
    {
        async = SceneManager.LoadSceneAsync(DataStorage.current.sceneToLoad);

        // Keeps the scene from switching in as soon as it finishes loading, so the switch waits
        // for OnStartButtonClicked.
        async.allowSceneActivation = false;
        
        if (DataStorage.current.firstLoad == true)
        {
            hintText.text = ReferencesScript.hintsList[0];
            DataStorage.current.hintID = 0;
        }
        else
        {
            int randomHint = Random.Range(0, ReferencesScript.hintsList.Length);
            // Avoids repeating the previous hint. For example, with 5 hints, a previous hint of 4
            // and a roll of 4 gives (4+1)%5 = 0. With only one hint, the same hint is always
            // shown.
            if (randomHint == DataStorage.current.hintID)
                randomHint = (randomHint + 1) % ReferencesScript.hintsList.Length;

            hintText.text = ReferencesScript.hintsList[randomHint].ToString();
            DataStorage.current.hintID = randomHint;
            
        }
            

        // The timeline is 2.5 s of hint, a 0.5 s overlay fade, then 3 s of loading indicator, so
        // the button appears after about 6 s.
        yield return new WaitForSeconds(2.5f);

        overlay.CrossFadeAlpha(1f, 0.5f, false);

        yield return new WaitForSeconds(0.5f);

        loading.SetActive(true);

        yield return new WaitForSeconds(3f);

        loading.SetActive(false);

        yield return new WaitForEndOfFrame();

        startButton.SetActive(true);
    }

    public void OnStartButtonClicked()
    {
        // AdvertisementManager.instance must already have run its Start. The interstitial call
        // returns at once, and activation is allowed straight after it.
        AdvertisementManager.instance.ShowEntranceInterstitial();
        
        async.allowSceneActivation = true;
    }
}
