/*
 * Converts the player's horizontal travel, from the camera's starting x to the flag's x, into a
 * 0–100 slider and ends the level once it reaches 100. Start sets the handle icon and the
 * game-mode terrain strip and fixes the distance; Update recomputes progress every frame.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelProgress : MonoBehaviour {
	[Header ("External Variables")]
	public Slider progressBar;
	public GameObject sliderBg;
	public Transform endPosition;
	public Image handle;

	[Header ("Prefabs")]
	public GameObject[] terrains;

	int distanceToPass;
	int sliderValue;
	int vehicle;
	float startPosition;
	float unitPassed;
	float currentPlayerPosition;
	Transform player;
	bool levelCleared = false;
	string gameMode;
	GameObject temp;

	void Start () {
		vehicle = DataStorage.current.vehicleSelected;
		// Vehicle and world selections are 1-based, so each array index subtracts one.
		handle.sprite = ReferencesScript.instance.progressBarIcon [vehicle - 1];
		if (DataStorage.current.gameMode == "Classic")
			temp = Instantiate (terrains [DataStorage.current.worldSelected - 1], sliderBg.transform);
		else
			temp = Instantiate (terrains [DataStorage.current.bonusWorldSelected - 1], sliderBg.transform);
		player = GetComponent<CameraControl> ().target;
		endPosition = GameObject.Find ("Flag").gameObject.transform;
		startPosition = GetComponent<CameraControl> ().initialPlayerPosition.x;
		distanceToPass = Mathf.RoundToInt (endPosition.position.x - startPosition);
		// Example: start 50, flag 250 gives distance 200 and 2 units per percent.
		unitPassed = distanceToPass / 100f;
	}

	void Update () {
		currentPlayerPosition = player.position.x - startPosition;
		// Continuing the example, a player at x 150 travels 100, so 100 / 2 gives 50.
		sliderValue = Mathf.RoundToInt (currentPlayerPosition / unitPassed);
		progressBar.value = sliderValue;
		// The level wins once the rounded value reaches 100; levelCleared keeps the win and
		// achievements from firing again on later frames.
		if (sliderValue >= 100 && !levelCleared) {
			levelCleared = true;
			// Removes the terrain strip that Start instantiated.
			Destroy (temp.gameObject);
			if (DataStorage.current.gameMode == "Classic")
				GameManager.instance.LevelWin (distanceToPass);
			else
				BonusGameManager.instance.LevelWin (distanceToPass);
			AchievementControll.instance.UpdateDistancePassedForSpecificVehicle (distanceToPass, vehicle);
			AchievementControll.instance.UpdateTotalDistancePassed (distanceToPass);
		}
	}
}
