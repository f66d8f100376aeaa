/*
 * Runs a vehicle upgrade screen with four parts (engine, suspension, tires, 4WD), each capped at
 * ten levels. Each purchase method looks up the selected vehicle in DataStorage, charges the
 * part's stored cost, then raises the part's level, its next cost and one stat by 10. It then
 * refreshes the sliders, achievements and button labels. The click handlers slide the chosen
 * part's panel to the centre with iTween and push the previous one out, blocking clicks for half a
 * second. The private level and cost fields cache the vehicle record; the click handlers and
 * UpdateStats read that cache, so CheckIfUpgradeIsAvailable must have loaded it first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class UpgradeCheckScript : MonoBehaviour
{
	/// <summary>
	/// Set in Start, so other scripts can reach this screen only after Start has run.
	/// </summary>
	public static UpgradeCheckScript instance;

	[Header("Text Elements")]
	public TextMeshProUGUI upgradeLevelText;
	public TextMeshProUGUI descriptionText;

	[Space]
	public TextMeshProUGUI engineButtonText;
	public TextMeshProUGUI suspensionButtonText;
	public TextMeshProUGUI tiresButtonText;
	public TextMeshProUGUI fourWDButtonText;

	[Space]
	public TextMeshProUGUI maxSpeedText;
	public TextMeshProUGUI dampingText;
	public TextMeshProUGUI gripText;
	public TextMeshProUGUI controlText;

	[Header("Stats")]
	public Slider maxSpeedSlider;
	public Slider dampingSlider;
	public Slider gripSlider;
	public Slider controlSlider;
	
	[Space]
	public Image maxSpeedUpgradeGain;
	public Image dampingUpgradeGain;
	public Image gripUpgradeGain;
	public Image controlUpgradeGain;

	[Header("Upgrades")]
	public GameObject[] movingPanels;

	public Transform centerPosition, leftPosition, rightPosition;
	/// <summary>
	/// -1 means no panel has been shown yet; MoveToTheLeft slides an old panel out only when this
	/// is 0 or more.
	/// </summary>
	private int activePanel = -1;
	/// <summary>
	/// Cleared by each click handler and set back half a second later by SetCanClick, or at once by
	/// ResetAll.
	/// </summary>
	private bool canClick = true;

	[Header("Extras")]
	public GameObject hasUpgradeMark;
	public GameObject[] engineExtras;
	public GameObject[] suspensionExtras;
	public GameObject[] tiresExtras;
	public GameObject[] fourWDExtras;

	/// <summary>
	/// Levels from 0 to 10, copied from the selected vehicle's record before they are read.
	/// </summary>
	private int engineUpgrade;
	private int suspensionUpgrade;
	private int tiresUpgrade;
	private int fourWDUpgrade;

	private int engineCost;
	private int suspensionCost;
	private int tiresCost;
	private int fourWDCost;

	[Header("Local Arrays")]
	public int[] initialPartsPrice;
	public Vector4[] initialVehiclesStats;

	/// <summary>
	/// Slider fill per stat point, 100 / (maxValue * 100) = 1 / maxValue. With a slider maximum of
	/// 200 the step is 0.005, so a stat of 150 fills 0.75 of an image.
	/// </summary>
	private float maxSpeedUpgradeStep;
	private float dampingUpgradeStep;
	private float gripUpgradeStep;
	private float controlUpgradeStep;

	private Image[] allImages;
	private TextMeshProUGUI[] allTexts;

	// Use this for initialization
	void Start ()
	{
		instance = this;
		// The slider maxValue fields are read once here, so changing them later leaves these steps
		// stale.
		maxSpeedUpgradeStep = 100.0f / (maxSpeedSlider.maxValue * 100);
		dampingUpgradeStep = 100.0f / (dampingSlider.maxValue * 100);
		gripUpgradeStep = 100.0f / (gripSlider.maxValue * 100);
		controlUpgradeStep = 100.0f / (controlSlider.maxValue * 100);
	}

	/// <summary>
	/// A level of 10 or more shows "Fully upgraded!" and too little cash shows "Not enough money!";
	/// neither changes any data. On success the cash is spent first, then the new level, cost and
	/// maxSpeed (+10) are written to the vehicle record.
	/// </summary>
	public void UpgradeEngine()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);

		engineCost = vehicle.engineCost;
		engineUpgrade = vehicle.engineUpgrade;

		if (engineUpgrade < 10)
		{
			if (DataStorage.current.totalCash >= engineCost)
			{
				DataStorage.current.totalCash -= engineCost;
				AchievementControll.instance.UpdateMoneyRelatedAchievement(engineCost, MoneyAchievement.MoneyAchievementType.dollarsSpent);
				AchievementControll.instance.UpdateUpgradesAchievement(1, UpgradesAchievement.UpgradesAchievementType.partsUpgraded);
				AchievementPanelScript.instance.CheckForUpgradeAchies();
				MainMenuScript.instance.UpdateCoins();
				// The cached level and the record are both raised so the label and the later
				// UpdateStats call agree without reloading.
				engineUpgrade++;
				upgradeLevelText.text = engineUpgrade.ToString() + "/10";
				vehicle.engineUpgrade ++;
				// The next purchase costs the current cost plus the vehicle's base part price,
				// e.g. 1000 + 500 = 1500.
				engineCost += initialPartsPrice[DataStorage.current.vehicleSelected - 1];
				vehicle.engineCost = engineCost;
				vehicle.maxSpeed += 10;
				// Runs after maxSpeed and engineUpgrade are raised, so the bar shows the new value
				// and the next-gain preview disappears once the level reaches 10.
				UpdateStats(Upgrade.Engine);
				VehiclePerformances();
				// Reloads the cache from the record and redraws every button, the level slots and
				// the upgrade mark with the reduced cash.
				CheckIfUpgradeIsAvailable();
				MainMenuScript.instance.CallPopUpPanel(false, false, false, false, string.Empty);
			}
			else
			{
				MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Not enough money!");
			}
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Fully upgraded!");
		}
	}

	/// <summary>
	/// Follows the same steps as UpgradeEngine, but for suspension, raising damping by 10.
	/// </summary>
	public void UpgradeSuspension()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);

		suspensionCost = vehicle.suspensionCost;
		suspensionUpgrade = vehicle.suspensionUpgrade;

		if (suspensionUpgrade < 10)
		{
			if (DataStorage.current.totalCash >= suspensionCost)
			{
				DataStorage.current.totalCash -= suspensionCost;
				AchievementControll.instance.UpdateMoneyRelatedAchievement(suspensionCost, MoneyAchievement.MoneyAchievementType.dollarsSpent);
				AchievementControll.instance.UpdateUpgradesAchievement(1, UpgradesAchievement.UpgradesAchievementType.partsUpgraded);
				AchievementPanelScript.instance.CheckForUpgradeAchies();
				MainMenuScript.instance.UpdateCoins();
				suspensionUpgrade++;
				upgradeLevelText.text = suspensionUpgrade.ToString() + "/10";
				vehicle.suspensionUpgrade ++;
				suspensionCost += initialPartsPrice[DataStorage.current.vehicleSelected - 1];
				vehicle.suspensionCost = suspensionCost;
				vehicle.damping += 10;
				UpdateStats(Upgrade.Suspension);
				VehiclePerformances();
				CheckIfUpgradeIsAvailable();
				MainMenuScript.instance.CallPopUpPanel(false, false, false, false, string.Empty);
			}
			else
			{
				MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Not enough money!");
			}
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Fully upgraded!");
		}
	}

	/// <summary>
	/// Follows the same steps as UpgradeEngine, but for tires, raising grip by 10.
	/// </summary>
	public void UpgradeTires()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);

		tiresCost = vehicle.tiresCost;
		tiresUpgrade = vehicle.tiresUpgrade;

		if (tiresUpgrade < 10)
		{
			if (DataStorage.current.totalCash >= tiresCost)
			{
				DataStorage.current.totalCash -= tiresCost;
				AchievementControll.instance.UpdateMoneyRelatedAchievement(tiresCost, MoneyAchievement.MoneyAchievementType.dollarsSpent);
				AchievementControll.instance.UpdateUpgradesAchievement(1, UpgradesAchievement.UpgradesAchievementType.partsUpgraded);
				AchievementPanelScript.instance.CheckForUpgradeAchies();
				MainMenuScript.instance.UpdateCoins();
				tiresUpgrade++;
				upgradeLevelText.text = tiresUpgrade.ToString() + "/10";
				vehicle.tiresUpgrade ++;
				tiresCost += initialPartsPrice[DataStorage.current.vehicleSelected - 1];
				vehicle.tiresCost = tiresCost;
				vehicle.grip += 10;
				UpdateStats(Upgrade.Tires);
				VehiclePerformances();
				CheckIfUpgradeIsAvailable();
				MainMenuScript.instance.CallPopUpPanel(false, false, false, false, string.Empty);
			}
			else
			{
				MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Not enough money!");
			}
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Fully upgraded!");
		}
	}

	/// <summary>
	/// Follows the same steps as UpgradeEngine, but for 4WD, raising control by 10.
	/// </summary>
	public void Upgrade4WD()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);

		fourWDCost = vehicle.fourWDcost;
		fourWDUpgrade = vehicle.fourWDUpgrade;

		if (fourWDUpgrade < 10)
		{
			if (DataStorage.current.totalCash >= fourWDCost)
			{
				DataStorage.current.totalCash -= fourWDCost;
				AchievementControll.instance.UpdateMoneyRelatedAchievement(fourWDCost, MoneyAchievement.MoneyAchievementType.dollarsSpent);
				AchievementControll.instance.UpdateUpgradesAchievement(1, UpgradesAchievement.UpgradesAchievementType.partsUpgraded);
				AchievementPanelScript.instance.CheckForUpgradeAchies();
				MainMenuScript.instance.UpdateCoins();
				fourWDUpgrade++;
				upgradeLevelText.text = fourWDUpgrade.ToString() + "/10";
				vehicle.fourWDUpgrade ++;
				fourWDCost += initialPartsPrice[DataStorage.current.vehicleSelected - 1];
				vehicle.fourWDcost = fourWDCost;
				vehicle.control += 10;
				UpdateStats(Upgrade.FourWD);
				VehiclePerformances();
				CheckIfUpgradeIsAvailable();
				MainMenuScript.instance.CallPopUpPanel(false, false, false, false, string.Empty);
			}
			else
			{
				MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Not enough money!");
			}
		}
		else
		{
			MainMenuScript.instance.CallPopUpPanel(true, false, false, true, "Fully upgraded!");
		}
	}

	/// <summary>
	/// Reports the fullyUpgraded achievement once all four parts are at 10. It is called only after
	/// a successful purchase, which needs a level below 10 first, so it fires on the purchase that
	/// completes the last part.
	/// </summary>
	private void VehiclePerformances()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
		engineUpgrade = vehicle.engineUpgrade;
		suspensionUpgrade = vehicle.suspensionUpgrade;
		tiresUpgrade = vehicle.tiresUpgrade;
		fourWDUpgrade = vehicle.fourWDUpgrade;
		
		if (engineUpgrade == 10 && suspensionUpgrade == 10 && tiresUpgrade == 10 && fourWDUpgrade == 10)
		{
			AchievementControll.instance.UpdateUpgradesAchievement(1, UpgradesAchievement.UpgradesAchievementType.fullyUpgraded);
            AchievementPanelScript.instance.CheckForUpgradeAchies();
        }
	}

	/// <summary>
	/// Reloads the level and cost cache from the selected vehicle, then redraws the screen. Each
	/// button shows its cost, or "Done!" at level 10. Child 0 of the slot for the next level is lit
	/// only when that part is affordable. Child 1 is lit for each level already bought. Each extras
	/// array needs at least 10 entries, each with at least two children.
	/// </summary>
	public void CheckIfUpgradeIsAvailable()
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
		engineUpgrade = vehicle.engineUpgrade;
		suspensionUpgrade = vehicle.suspensionUpgrade;
		tiresUpgrade = vehicle.tiresUpgrade;
		fourWDUpgrade = vehicle.fourWDUpgrade;

		engineCost = vehicle.engineCost;
		suspensionCost = vehicle.suspensionCost;
		tiresCost = vehicle.tiresCost;
		fourWDCost = vehicle.fourWDcost;

		if (engineUpgrade < 10)
		{
			engineButtonText.text = engineCost.ToString();
		}
		else
		{
			engineButtonText.text = "Done!";
		}

		if (suspensionUpgrade < 10)
		{
			suspensionButtonText.text = suspensionCost.ToString();
		}
		else
		{
			suspensionButtonText.text = "Done!";
		}

		if (tiresUpgrade < 10)
		{
			tiresButtonText.text = tiresCost.ToString();
		}
		else
		{
			tiresButtonText.text = "Done!";
		}
		
		if (fourWDUpgrade < 10)
		{
			fourWDButtonText.text = fourWDCost.ToString();
		}
		else
		{
			fourWDButtonText.text = "Done!";
		}

		// The engine check sets the shared mark on or off; each later part can only turn it on,
		// so it shows while any part can be upgraded.
		if (DataStorage.current.totalCash >= engineCost && engineUpgrade < 10)
		{
			hasUpgradeMark.SetActive(true);
			// Restarted for every affordable part, so one call can start the animation up to four
			// times.
			hasUpgradeMark.GetComponent<BlinkingImage>().StartAnimation();

			// Every engine slot's child 0 is cleared before one is lit, so only the next level's
			// slot is lit.
			for (int x = 0; x < 10; x++)
			{
				engineExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}

			if (engineUpgrade < 10)
			{
				// The level is the index of the next slot to buy: level 3 lights slot 3, the
				// fourth.
				engineExtras[engineUpgrade].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		else
		{
			hasUpgradeMark.SetActive(false);

			for (int x = 0; x < 10; x++)
			{
				engineExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		if (DataStorage.current.totalCash >= suspensionCost && suspensionUpgrade < 10)
		{
			hasUpgradeMark.SetActive(true);
			hasUpgradeMark.GetComponent<BlinkingImage>().StartAnimation();

			for (int x = 0; x < 10; x++)
			{
				suspensionExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}

			if (suspensionUpgrade < 10)
			{
				suspensionExtras[suspensionUpgrade].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		else
		{
			for (int x = 0; x < 10; x++)
			{
				suspensionExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		if (DataStorage.current.totalCash >= tiresCost && tiresUpgrade < 10)
		{
			hasUpgradeMark.SetActive(true);
			hasUpgradeMark.GetComponent<BlinkingImage>().StartAnimation();

			for (int x = 0; x < 10; x++)
			{
				tiresExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}

			if (tiresUpgrade < 10)
			{
				tiresExtras[tiresUpgrade].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		else
		{
			for (int x = 0; x < 10; x++)
			{
				tiresExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		if (DataStorage.current.totalCash >= fourWDCost && fourWDUpgrade < 10)
		{
			hasUpgradeMark.SetActive(true);
			hasUpgradeMark.GetComponent<BlinkingImage>().StartAnimation();

			for (int x = 0; x < 10; x++)
			{
				fourWDExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}

			if (fourWDUpgrade < 10)
			{
				fourWDExtras[fourWDUpgrade].transform.GetChild(0).gameObject.SetActive(true);
			}
		}
		else
		{
			for (int x = 0; x < 10; x++)
			{
				fourWDExtras[x].transform.GetChild(0).gameObject.SetActive(false);
			}
		}

		// Slot x shows as bought when x < level: level 3 lights slots 0, 1 and 2.
		for (int x = 0; x < 10; x++)
		{
			if (x < engineUpgrade)
			{
				engineExtras[x].transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				engineExtras[x].transform.GetChild(1).gameObject.SetActive(false);
			}
		}

		for (int x = 0; x < 10; x++)
		{
			if (x < suspensionUpgrade)
			{
				suspensionExtras[x].transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				suspensionExtras[x].transform.GetChild(1).gameObject.SetActive(false);
			}
		}

		for (int x = 0; x < 10; x++)
		{
			if (x < tiresUpgrade)
			{
				tiresExtras[x].transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				tiresExtras[x].transform.GetChild(1).gameObject.SetActive(false);
			}
		}

		for (int x = 0; x < 10; x++)
		{
			if (x < fourWDUpgrade)
			{
				fourWDExtras[x].transform.GetChild(1).gameObject.SetActive(true);
			}
			else
			{
				fourWDExtras[x].transform.GetChild(1).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the selected vehicle's four stats on the sliders and in the labels. The argument picks
	/// which gain image previews the next +10 step; the other three are set to 0. The preview uses
	/// the cached level, so at level 10 it is 0. Example: maxSpeed 120 with step 0.005 gives a fill
	/// of (120 + 10) * 0.005 = 0.65.
	/// </summary>
	private void UpdateStats(Upgrade stat)
	{
		VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);
		float maxSpeedVal = vehicle.maxSpeed;
		float dampingVal = vehicle.damping;
		float gripVal = vehicle.grip;
		float controlVal = vehicle.control;

		maxSpeedSlider.value = maxSpeedVal;
		maxSpeedText.text = maxSpeedVal.ToString();

		dampingSlider.value = dampingVal;
		dampingText.text = dampingVal.ToString();

		gripSlider.value = gripVal;
		gripText.text = gripVal.ToString();

		controlSlider.value = controlVal;
		controlText.text = controlVal.ToString();

		switch (stat)
		{
			case Upgrade.Engine:
			{
				maxSpeedUpgradeGain.fillAmount = (engineUpgrade < 10) ? (maxSpeedVal + 10) * maxSpeedUpgradeStep : 0;
				dampingUpgradeGain.fillAmount = 0;
				gripUpgradeGain.fillAmount = 0;
				controlUpgradeGain.fillAmount = 0;
				break;
			}
			case Upgrade.Suspension:
			{
				dampingUpgradeGain.fillAmount = (suspensionUpgrade < 10) ? (dampingVal + 10) * dampingUpgradeStep : 0;
				maxSpeedUpgradeGain.fillAmount = 0;
				gripUpgradeGain.fillAmount = 0;
				controlUpgradeGain.fillAmount = 0;
				break;
			}
			case Upgrade.Tires:
			{
				gripUpgradeGain.fillAmount = (tiresUpgrade < 10) ? (gripVal + 10) * gripUpgradeStep : 0;
				dampingUpgradeGain.fillAmount = 0;
				maxSpeedUpgradeGain.fillAmount = 0;
				controlUpgradeGain.fillAmount = 0;
				break;
			}
			case Upgrade.FourWD:
			{
				controlUpgradeGain.fillAmount = (fourWDUpgrade < 10) ? (controlVal + 10) * controlUpgradeStep : 0;
				dampingUpgradeGain.fillAmount = 0;
				maxSpeedUpgradeGain.fillAmount = 0;
				gripUpgradeGain.fillAmount = 0;
				break;
			}
		}
	}

	/// <summary>
	/// ResetAll passes true to skip the swoosh sound; button clicks pass false.
	/// </summary>
	public void OnEngineClicked(bool externalCall)
	{
		if (canClick)
		{
			if (!externalCall)
			{
				SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
			}

			// Reads the cached level, which is only as current as the last
			// CheckIfUpgradeIsAvailable or purchase.
			upgradeLevelText.text = (engineUpgrade).ToString() + "/10";
			descriptionText.text = "ENGINE";
			UpdateStats(Upgrade.Engine);
			// Cleared before MoveToTheLeft, which schedules SetCanClick to set it back.
			canClick = false;
			MoveToTheLeft(0);
		}
	}

	public void OnSuspensionClicked()
	{
		if (canClick)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
			upgradeLevelText.text = (suspensionUpgrade).ToString() + "/10";
			descriptionText.text = "SUSPENSION";
			UpdateStats(Upgrade.Suspension);
			canClick = false;
			MoveToTheLeft(1);
		}
	}

	public void OnTiresClicked()
	{
		if (canClick)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
			upgradeLevelText.text = (tiresUpgrade).ToString() + "/10";
			descriptionText.text = "TIRES";
			UpdateStats(Upgrade.Tires);
			canClick = false;
			MoveToTheLeft(2);
		}
	}

	public void On4WDClicked()
	{
		if (canClick)
		{
			SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
			upgradeLevelText.text = (fourWDUpgrade).ToString() + "/10";
			descriptionText.text = "4WD";
			UpdateStats(Upgrade.FourWD);
			canClick = false;
			MoveToTheLeft(3);
		}
	}

	/// <summary>
	/// Moves the chosen panel to the centre over one second and fades it in. If a different panel
	/// was active, it slides left, fades out and is sent back to the right by MoveToTheRight, ready
	/// to come in again. Choosing the active panel again only repeats its move to the centre.
	/// </summary>
	public void MoveToTheLeft(int panelIndex)
	{
		iTween.MoveTo(movingPanels[panelIndex], centerPosition.position, 1.0f);
		FadeIn(movingPanels[panelIndex]);
		
		if (activePanel >= 0 && panelIndex != activePanel)
		{
			iTween.MoveTo(movingPanels[activePanel], leftPosition.position, 1.0f);
			FadeOut(movingPanels[activePanel]);
			StartCoroutine(MoveToTheRight(movingPanels[activePanel]));
		}
		activePanel = panelIndex;
		// Invoke finds the method by its string name, so renaming SetCanClick stops clicks from
		// coming back.
		Invoke("SetCanClick", 0.5f);
	}

	private void FadeIn(GameObject panel)
	{
		// These two fields are scratch space that each fade overwrites; nothing else reads them.
		allImages = panel.transform.GetComponentsInChildren<Image>();	
		allTexts = panel.transform.GetComponentsInChildren<TextMeshProUGUI>();
		
		foreach(Image img in allImages)
		{
			// The fade ignores time scale, so it still runs while the game is paused by a time
			// scale of 0.
			img.CrossFadeAlpha(1, 0.2f, true);
		}
		
		foreach (TextMeshProUGUI txt in allTexts)
		{
			txt.CrossFadeAlpha(1, 0.2f, true);	
		}
	}

	private void FadeOut(GameObject panel)
	{
		allImages = panel.transform.GetComponentsInChildren<Image>();
		allTexts = panel.transform.GetComponentsInChildren<TextMeshProUGUI>();
		
		foreach (Image img in allImages)
		{
			img.CrossFadeAlpha(0, 0.2f, true);
		}

		foreach(TextMeshProUGUI txt in allTexts)
		{
			txt.CrossFadeAlpha(0, 0.2f, true);
		}
	}

	/// <summary>
	/// Fades every panel out and snaps it to the right in 0.1 s, then shows the engine panel
	/// without sound. activePanel is kept, so if another panel was active, MoveToTheLeft also sends
	/// that one through its slide-out path.
	/// </summary>
	public void ResetAll()
	{
		for (int i = 0; i < movingPanels.Length; i++)
		{
			FadeOut(movingPanels[i]);
			iTween.MoveTo(movingPanels[i], rightPosition.position, 0.1f);
		}
		// A click less than half a second ago must not keep the engine panel from showing.
		canClick = true;
		OnEngineClicked(true);
	}

	private IEnumerator MoveToTheRight(GameObject panel)
	{
		// Waits for the 0.2 s fade-out to end before moving the panel right in 0.1 s, so the jump
		// is not seen.
		yield return new WaitForSeconds(0.2f);
		iTween.MoveTo(panel, rightPosition.position, 0.1f);
	}

	/// <summary>
	/// Called only by name through Invoke in MoveToTheLeft.
	/// </summary>
	private void SetCanClick()
	{
		canClick = true;
	}
}
