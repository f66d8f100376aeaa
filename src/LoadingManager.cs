/*
 * Shows a random loading hint and plays the bar animation, waits one second, then loads the stored
 * scene asynchronously and activates it once loading is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LoadingManager : MonoBehaviour {
	public TextMeshProUGUI hintText;
	public GameObject loadingBar;

	AsyncOperation asyncOp;
	Coroutine myCoroutine;
	int hintID;

	void OnEnable () {
		Time.timeScale = 1;
		StartCoroutine (LoadCustomScene ());
	}

	IEnumerator LoadCustomScene () {
		loadingBar.SetActive (true);
		loadingBar.GetComponent<Animation> ().Play ();
		hintText.text = string.Empty;
		hintID = Random.Range (0, ReferencesScript.hintsList.Length);
		if (hintID == DataStorage.current.hintID) {
			// Avoids repeating the last hint by stepping one index with wraparound; with 5 hints,
			// a repeat of 4 becomes 0.
			hintID = (hintID + 1) % (ReferencesScript.hintsList.Length);
		}
		hintText.text = ReferencesScript.hintsList [hintID];
		DataStorage.current.hintID = hintID;
		yield return new WaitForSeconds (1f);
		asyncOp = SceneManager.LoadSceneAsync (DataStorage.current.sceneToLoad);
		asyncOp.allowSceneActivation = false;
		// With activation held off, Unity's load progress stops at 0.9.
		while (asyncOp.progress < 0.9f) {
			yield return null;
		}
		asyncOp.allowSceneActivation = true;
	}
}
