/*
 * Runs the main menu as one MonoBehaviour. It shows and hides UI panels in response to button
 * callbacks and the Escape key, and it writes the chosen world, vehicle and level into
 * DataStorage.current before loading the game scene. Purchases and rewarded videos go through a
 * shared pop-up: the method that opens it first arms private flags, then ConfirmPurchase or
 * GiveReward acts on them, and ClosePopUpPanel or NoAdsMethod clears them. Selection uses a fixed
 * numbering of 40 levels and 40 wheels per world, four vehicle slots per world and ten levels per
 * slot. Update also watches for inactivity and shows a rotating reminder, and other scripts reach
 * this object through the static instance set in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System.Linq;

public class MainMenuScript : MonoBehaviour {

    //Instance
    public static MainMenuScript instance;

    //Panels 
    [Header("Panels")]
    public GameObject panelMain;
    public GameObject panelVehicleSelect;
    public GameObject panelLevelSelect;
    public GameObject panelSettings;
    public GameObject panelWorldSelect;
    public GameObject panelBonusWorld;
    public GameObject panelUpgrades;
    public GameObject panelColorSelect;
    public GameObject panelWheelsSelect;
    public GameObject panelVehicleUpgrade;
    public GameObject panelInventory;
    public GameObject panelPopUp;
    public GameObject panelFuelRecharging;
    public GameObject panelPurchaseVehicle;
    public GameObject panelReward;
    public GameObject panelMenu;
    public GameObject panelAchievements;
    public GameObject panelHowToUse;
    public GameObject panelInfo;
    public GameObject panelLicences;
    public GameObject panelReminder;
    public GameObject panelExit;

    //Buttons
    [Header("GUI")]
    public GameObject yesButtonPopUp;
    public GameObject noButtonPopUp;
    public GameObject backButtonPopUp;

    [Space]
    public GameObject[] worldSelectButtons;
    /// <summary>
    /// Indexed by bonusWorldID - 1, so bonus world 1 uses index 0. UpdateUnlockedWorlds shows,
    /// hides or greys out these buttons from the bonus level records.
    /// </summary>
    public GameObject[] bonusSelectButtons;

    /// <summary>
    /// Four buttons, one per vehicle slot of the selected world. ChooseTerrain rewires their
    /// sprites, lock state and click handlers every time a world is chosen.
    /// </summary>
    public GameObject[] vehicleSelectButtons;
    /// <summary>
    /// Ten buttons reused for whichever slot is open. UpdateLevelsPerWorld gives each one a level
    /// number and a fresh click handler.
    /// </summary>
    public GameObject[] levelSelectButtons;

    /// <summary>
    /// Indexed by vehicle ID minus one, using the IDs from ReturnVehicleCombination. ChooseTerrain
    /// puts this sprite on the first child of a vehicle button, and that child is visible only
    /// while the slot is locked.
    /// </summary>
    public Sprite[] lockedVehicles;
    /// <summary>
    /// Indexed the same way as lockedVehicles; this sprite goes on the vehicle button itself.
    /// </summary>
    public Sprite[] unlockedVehicles;

    [Header("Reward")]
    public GameObject vehicleReward;
    public GameObject treasureReward;
    public TextMeshProUGUI rewardDescription;
    /// <summary>
    /// Indexed directly by the ID passed to SetReminder. Each icon's first child is switched on or
    /// off as a notification marker.
    /// </summary>
    public GameObject[] rewardIcons;
    public GameObject hourlyText;
    public GameObject dailyText;
    /// <summary>
    /// Driven by the triggers VehicleAvailable and DailyClicked and by the bools MoneyRewardUp and
    /// PartRewardUp, which its controller has to define.
    /// </summary>
    public Animator rewardAnimator;


    //Texts
    [Header("Text Elements")]
    public TextMeshProUGUI graphicsSettingsText;
    public TextMeshProUGUI popUpText;
    public TextMeshProUGUI goldText;
    public TextMeshProUGUI dollarsText;
    public TextMeshProUGUI dollarPrice;
    public TextMeshProUGUI goldPrice;
    public TextMeshProUGUI reminderText;

    //Boolean
    bool unlockFuel;
    /// <summary>
    /// unlockFuel, unlockColor and unlockWheel name the item a pending rewarded video is for.
    /// SetUnlockItem writes all three together, and GiveReward reads them.
    /// </summary>
    bool unlockColor;
    bool unlockWheel;
    /// <summary>
    /// buyFuel, showAdVideo and unlockVehicle form the pending action written by
    /// SetActionToPerform. ConfirmPurchase tests showAdVideo first, then buyFuel, then
    /// unlockVehicle, then upgradeVehicle.
    /// </summary>
    bool buyFuel;
    bool unlockVehicle;
    bool showAdVideo;
    bool bonusUnlockWheel;
    bool bonusUnlockColor;
    /// <summary>
    /// Picks the currency in ConfirmPurchase's vehicle branch. BuyWithDollars or BuyWithGold sets
    /// it just before opening the confirmation pop-up.
    /// </summary>
    bool buyWithGold;
    /// <summary>
    /// upgradeVehicle gates the upgrade branch of ConfirmPurchase, and the four flags after it pick
    /// the part. SetUpgradePart always writes all five at once.
    /// </summary>
    bool upgradeVehicle;
    bool upgradeEngine;
    bool upgradeSuspension;
    bool upgradeTires;
    bool upgrade4WD;
    /// <summary>
    /// Set to true only when button 3 of PanelsNavigation opens the vehicle upgrade panel, and
    /// never cleared in this class. After that first visit, the upgrade reminder on buttons 4, 5
    /// and 8 stops for the life of this object.
    /// </summary>
    bool isUpgradeClicked;

    //Variables
    int colorToUnlock;
    /// <summary>
    /// colorToUnlock and wheelToUnlock are 1-based. GiveReward uses them as
    /// lockedColors[colorToUnlock - 1] and listOfWheels[wheelToUnlock - 1].
    /// </summary>
    int wheelToUnlock;
    /// <summary>
    /// OnPurchaseVehicleClicked replaces this with the array from ReturnVehiclePricesPerWorld, so
    /// the initial six-element array is only used until then.
    /// </summary>
    int[] prices = new int[6];
    /// <summary>
    /// Slot number of the vehicle being bought. ConfirmPurchase passes vehicleToUnlock - 2 to
    /// ClaimReward.
    /// </summary>
    int vehicleToUnlock;
    /// <summary>
    /// Counts rewarded fuel videos in one free-fuel session. OnFreeFuelClicked resets it to zero,
    /// and GiveReward uses it to choose single or double fuel.
    /// </summary>
    int adsWatched;
    /// <summary>
    /// Seconds without a touch before the reminder panel appears.
    /// </summary>
    float afkTimer = 30.0f;
    /// <summary>
    /// Absolute Time.time deadline for the inactivity reminder. Each touch, and each close of the
    /// reminder, moves it to the current time plus afkTimer.
    /// </summary>
    float currentTime;

    /// <summary>
    /// Registers the static instance, arms the inactivity deadline and resets Time.timeScale to 1,
    /// so the menu runs at normal speed whatever the scale was before. Calling UpdateUnlockedWorlds
    /// here lets a world finished in the last game unlock as soon as the menu loads.
    /// </summary>
    void Start () {
        // Assigned in Start rather than Awake, so other scripts only see this instance after this
        // object's Start has run.
        instance = this;
        currentTime = Time.time + afkTimer;
        UpdateCoins();
        Time.timeScale = 1.0f;
        SoundManager.instance.UpdateAudio();
        SoundManager.instance.UpdateButtons();
        SoundManager.instance.PlayMusic(SoundManager.instance.HomeBg);
        UpdateUnlockedWorlds();
        /* Bonus Levels */
        if(DataStorage.current.bonusLevelCleared)
        {
            // The flag is cleared before the world-select panel opens, so a cleared bonus level
            // opens it only once. TogglePlayButton then refreshes the world buttons again.
            DataStorage.current.bonusLevelCleared = false;
            TogglePlayButton();
        }
    }

	/// <summary>
	/// Each frame, routes the Escape key to the right back action and runs the inactivity reminder.
	/// </summary>
	void Update () {

        //Back keys
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // World select goes back to main only while no bonus panel is open over it; the next
            // branch handles the bonus case.
            if(panelWorldSelect.activeSelf && !panelBonusWorld.activeSelf)
            {
                SwitchToMainPanel();
            }
            else if (panelBonusWorld.activeSelf)
            {
                DisableBonusPanel();
            }
            else if (panelVehicleSelect.activeSelf && !panelPurchaseVehicle.activeSelf)
            {
                PanelsNavigation(1);
            }
            else if (panelLevelSelect.activeSelf && !panelVehicleUpgrade.activeSelf && !panelColorSelect.activeSelf && !panelWheelsSelect.activeSelf)
            {
                PanelsNavigation(9);
            }
            else if ((panelVehicleUpgrade.activeSelf || panelColorSelect.activeSelf || panelWheelsSelect.activeSelf) && !panelPopUp.activeSelf)
            {
                PanelsNavigation(6);
            }       
            else if(panelUpgrades.activeSelf)
            {
                PanelsNavigation(2);
            }
            else if(panelInventory.activeSelf)
            {
                PanelsNavigation(11);
            }
            else if (panelSettings.activeSelf || panelHowToUse.activeSelf || panelInfo.activeSelf || panelLicences.activeSelf)
            {
                SwitchToMenuPanel();
            }
            else if(panelFuelRecharging.activeSelf && !panelPopUp.activeSelf)
            {
                SwitchToMainPanel();
            }
            else if(panelReward.activeSelf || panelAchievements.activeSelf)
            {
                SwitchToMainPanel();
            }
            else if(panelPurchaseVehicle.activeSelf && !panelPopUp.activeSelf)
            {
                PanelsNavigation(7);
            }
            else if (panelPopUp.activeSelf)
            {
                ClosePopUpPanel();
            }
            else if (panelMenu.activeSelf)
            {
                SwitchToMainPanel();
            }
            else if (panelExit.activeSelf)
            {
                SwitchToMainPanel();
            }
            else if (panelMain.activeSelf && !panelExit.activeSelf && !panelReward.activeSelf)
            {
                OnExitButtonClicked();
            }
            else if (panelReminder.activeSelf)
            {
                CloseReminderPanel();
            }
        }
        //Player AFK
        if (!DataStorage.current.disablePopUps)
        {
            // Any touch this frame pushes the deadline to 30 seconds from now.
            if (Input.touchCount > 0)
            {
                currentTime = Time.time + afkTimer;
            }
            // Once the deadline passes, the reminder opens once. While it stays open, the deadline
            // keeps being pushed forward, and CloseReminderPanel rearms the deadline when the
            // reminder is closed.
            if (currentTime < Time.time)
            {
                if (!panelReminder.activeSelf)
                {
                    reminderText.text = ReferencesScript.reminderText[DataStorage.current.reminderTextID];
                    // Advances the text index with wrap-around, so with three texts the IDs run 0,
                    // 1, 2, 0. The index lives in DataStorage.current rather than in this object.
                    DataStorage.current.reminderTextID = (DataStorage.current.reminderTextID + 1) % ReferencesScript.reminderText.Length;
                    panelReminder.SetActive(true);
                }
                else
                {
                    currentTime = Time.time + afkTimer;
                }
            }
        }
    }

    //Method used to open settings panel
    public void ToggleSettings()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMenu.SetActive(false);
        panelSettings.SetActive(true);
    }

    //Method used to switch to menu panel
    public void SwitchToMenuPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelSettings.SetActive(false);
        panelHowToUse.SetActive(false);
        panelInfo.SetActive(false);
        panelMain.SetActive(false);
        panelExit.SetActive(false);
        panelLicences.SetActive(false);
        panelMenu.SetActive(true);
    }

    //Method used to switch to main menu panel
    public void SwitchToMainPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelWorldSelect.SetActive(false);
        panelFuelRecharging.SetActive(false);
        panelPurchaseVehicle.SetActive(false);
        panelAchievements.SetActive(false);
        panelExit.SetActive(false);
        panelMenu.SetActive(false);
        panelMain.SetActive(true);
    }

    //Method used to close reward panel
    public void CloseRewardPanel()
    {
        // Lowers both reward animator bools before hiding the panel, so the next reward starts
        // from the lowered state.
        PlayAnimation(false, false);
        panelReward.SetActive(false);
        panelMain.SetActive(true);
    }

    //Method used to close reminder panel
    public void CloseReminderPanel()
    {
        // Rearms the deadline so the reminder does not reopen on the very next frame.
        currentTime = Time.time + afkTimer;
        panelReminder.SetActive(false);
    }

    //Method used to return quality name
    public string GetQualityName(int qualityNo)
    {
        // QualitySettings.names lists the project's quality levels in order, so qualityNo must be
        // a valid level index or the array lookup throws.
        string[] qualityNames = QualitySettings.names;
        return qualityNames[qualityNo];
    }

    //Method used to update graphics
    public void UpdateGraphics(string buttonPressed)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Only the exact strings Lower and Higher change the level. Any other value just refreshes
        // the label with the current quality name.
        if (buttonPressed == "Lower")
        {
            QualitySettings.DecreaseLevel();
        }
        else if (buttonPressed == "Higher")
        {
            QualitySettings.IncreaseLevel();
        }
        graphicsSettingsText.text = GetQualityName(QualitySettings.GetQualityLevel());
    }

    //Method used to switch to menu
    public void OnMenuButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMenu.SetActive(true);
        panelMain.SetActive(false);
    }

    //Method used to toggle sound
    public void ToggleSound()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnSoundButtonClicked();
    }

    //Method used to toggle music
    public void ToggleMusic()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnMusicButtonClicked();
    }

    //Method used to show world panel
    public void TogglePlayButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Refreshing first means a world unlocked since the last visit shows as available when the
        // panel opens.
        UpdateUnlockedWorlds();
        panelMain.SetActive(false);
        panelWorldSelect.SetActive(true);
    }

    //Method used to show licences panel 
    public void ToggleLicencesButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMenu.SetActive(false);
        panelLicences.SetActive(true);
    }

    //Method used to show achievements
    public void ToggleAchievementButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMain.SetActive(false);
        panelAchievements.SetActive(true);
    }

    //Method used to show how to use panel 
    public void ToggleHowToUseButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelHowToUse.SetActive(true);
        panelMenu.SetActive(false);
    }

    //Method used to show info panel
    public void ToggleInfoButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelInfo.SetActive(true);
        panelMenu.SetActive(false);
    }

    //Method used to show refuel panel
    public void OnFuelBarClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelFuelRecharging.SetActive(true);
        panelMain.SetActive(false);
    }

    // Method used when player clicked on locked world button
    public void OnLockedWorldClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        reminderText.text = "Not available until you finish previous world!";
        panelReminder.SetActive(true);
    }

    //Method used for panels navigation 
    public void PanelsNavigation(int btnNumber)
    {
        // Each number is tested in its own if, and the numbers are distinct, so one call makes at
        // most one transition. Numbers outside 1 to 11 do nothing.
        if (btnNumber == 1) //Back to world select- button in vehicle select panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            panelMain.SetActive(false);
            panelVehicleSelect.SetActive(false);
            panelWorldSelect.SetActive(true);
        }

        if (btnNumber == 2) //Back to vehicle select- button in upgrades panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            // Part availability is rechecked for every vehicle of the current world before the
            // vehicle buttons are shown again.
            InventoryManager.instance.CheckIfPartIsAvailableForAllVehicles(DataStorage.current.worldSelected);
            panelMain.SetActive(false);
            panelUpgrades.SetActive(false);
            panelVehicleSelect.SetActive(true);
        }

        if (btnNumber == 3) //Go to VehicleUpgrade panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            // Recording the visit here silences the upgrade reminder that buttons 4, 5 and 8 would
            // otherwise show.
            isUpgradeClicked = true;
            panelUpgrades.SetActive(false);
            panelMain.SetActive(false);
            panelVehicleUpgrade.SetActive(true);
        }

        if (btnNumber == 4) //Go to WheelsSelect panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            // The reminder opens on top of the wheel panel but does not stop the navigation below
            // it.
            if (!isUpgradeClicked && !DataStorage.current.disablePopUps)
            {
                reminderText.text = "Don't forget to upgrade your vehicle!";
                panelReminder.SetActive(true);
            }
            ChooseColorAndWheelsScript.instance.UpdateColor();
            ChooseColorAndWheelsScript.instance.UpdateWheels();
            panelUpgrades.SetActive(false);
            panelMain.SetActive(false);
            panelWheelsSelect.SetActive(true);
        }

        if (btnNumber == 5) //Go to ColorSelect panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            ChooseColorAndWheelsScript.instance.UpdateColor();
            if (!isUpgradeClicked && !DataStorage.current.disablePopUps)
            {
                reminderText.text = "Don't forget to upgrade your vehicle!";
                panelReminder.SetActive(true);
            }
            panelUpgrades.SetActive(false);
            panelMain.SetActive(false);
            panelColorSelect.SetActive(true);
        }

        if (btnNumber == 6) //Back to upgrades panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            // Upgrade availability and parts are recomputed for
            // DataStorage.current.vehicleSelected each time the upgrades panel is returned to.
            UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
            InventoryManager.instance.CheckIfPartIsAvailableForSpecificVehicle(DataStorage.current.vehicleSelected);
            panelColorSelect.SetActive(false);
            panelWheelsSelect.SetActive(false);
            panelVehicleUpgrade.SetActive(false);
            panelMain.SetActive(false);
            panelUpgrades.SetActive(true);
        } 
        
        if (btnNumber == 7) //Back to vehicleSelect from purchase vehicle panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            panelPurchaseVehicle.SetActive(false);
            panelVehicleSelect.SetActive(true);
        }

        if (btnNumber == 8) //Go to levels select
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            // Same reminder rule as buttons 4 and 5: it appears only before any visit to the
            // upgrade panel and while pop-ups are enabled.
            if (!isUpgradeClicked && !DataStorage.current.disablePopUps)
            {
                reminderText.text = "Don't forget to upgrade your vehicle!";
                panelReminder.SetActive(true);
            }
            panelUpgrades.SetActive(false);
            panelLevelSelect.SetActive(true);
        }

        if (btnNumber == 9) //Back to upgrades panel
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
            InventoryManager.instance.CheckIfPartIsAvailableForSpecificVehicle(DataStorage.current.vehicleSelected);
            panelLevelSelect.SetActive(false);
            panelUpgrades.SetActive(true);
        }

        if (btnNumber == 10) //Go to inventory
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            panelVehicleUpgrade.SetActive(false);
            panelInventory.SetActive(true);
        }

        if (btnNumber == 11) //Back to VehicleUpgrade
        {
            SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
            InventoryManager.instance.CheckIfPartIsAvailableForSpecificVehicle(DataStorage.current.vehicleSelected);
            panelInventory.SetActive(false);
            panelVehicleUpgrade.SetActive(true);
        }

    }

    //Method used to display reward panel
    public void ShowRewardPanel(bool panel, string description, bool vehicle, bool daily, bool hourly)
    {
        // The panel argument hides main and shows the reward panel, so passing false does the
        // reverse.
        panelMain.SetActive(!panel);
        panelReward.SetActive(panel);
        rewardDescription.text = description;
        //Vehicle reward
        if (vehicle && !daily && !hourly)
        {
            hourlyText.SetActive(false);
            dailyText.SetActive(false);
            // Fills the reward box with the next vehicle's body and wheels before the animator
            // reveals it.
            VehicleReward();
            rewardAnimator.SetTrigger("VehicleAvailable");
            SoundManager.instance.PlaySound(SoundManager.instance.RewardVehicle);
        }
        //Daily money
        else if (daily && !hourly && !vehicle)
        {
            dailyText.SetActive(true);
            hourlyText.SetActive(false);
            rewardAnimator.SetTrigger("DailyClicked");
        }
        //Hourly money
        else if (hourly && !daily && !vehicle)
        {
            hourlyText.SetActive(true);
            dailyText.SetActive(false);
            // Hourly rewards reuse the DailyClicked trigger; only the visible label differs from
            // the daily case.
            rewardAnimator.SetTrigger("DailyClicked");
        }
    }

    //Method sued to play animation
    public void PlayAnimation(bool money, bool part)
    {
        // money takes precedence over part when both are true. Passing false for both lowers both
        // bools, which is how CloseRewardPanel resets the animation.
        if(money)
        {
            rewardAnimator.SetBool("MoneyRewardUp", true);
            SoundManager.instance.PlaySound(SoundManager.instance.RewardChest);
        }
        else if(part)
        {
            rewardAnimator.SetBool("PartRewardUp", true);
            SoundManager.instance.PlaySound(SoundManager.instance.RewardChest);
        }
        else
        {
            rewardAnimator.SetBool("MoneyRewardUp", false);
            rewardAnimator.SetBool("PartRewardUp", false);
        }
    }

    //Method used when player clicked on daily reward
    public void OnDailyRewardClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        UnlockTimerScript.instance.ActivateDailyRewardTimer(true);
    }

    //Method used when player clicked on hourly reward
    public void OnHourlyRewardClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        UnlockTimerScript.instance.ActivateHourlyRewardTimer(true);
    }

    //Method used to set reminder for daily and hourly rewards and vehicle unlocks
    public void SetReminder(int ID, bool state)
    {
        // ID indexes rewardIcons directly, and each icon needs a child at index 0. An out-of-range
        // ID throws.
        rewardIcons[ID].transform.GetChild(0).gameObject.SetActive(state);
    }

    //Method used to update reward box for vehicle reward
    void VehicleReward()
    {
        // This maps nextVehicleToUnlock to a set and a vehicle within it. For example, 6 gives (6
        // - 1) / 4 + 1 = 2, then vehicleNumber = 6 - 4 = 2.
        int setNumber = ((DataStorage.current.nextVehicleToUnlock - 1) / 4) + 1;
        int vehicleNumber = DataStorage.current.nextVehicleToUnlock - (setNumber - 1) * 4;
        GameObject wheel1 = vehicleReward.transform.GetChild(0).gameObject;
        GameObject wheel2 = vehicleReward.transform.GetChild(1).gameObject;
        // Loads the first wheel of the vehicle's world. Set 2 gives 1 + 40 = wheel_41, matching
        // the 40 wheels per world that ChooseTerrain creates.
        Sprite wheel = Resources.Load<Sprite>(("Wheels/wheel_") + (1 + ((setNumber-1)*40)));
        //Wheels properties
        wheel1.GetComponent<Image>().sprite = wheel;
        wheel2.GetComponent<Image>().sprite = wheel;
        //Vehicle properties
        GameObject vehicle = (GameObject)Resources.Load("Customization/Vehicle" + (((setNumber-1)*4+vehicleNumber)) + "Customize");
        vehicleReward.GetComponent<Image>().sprite = vehicle.GetComponent<Image>().sprite;
        Vector2 wheelAnchorMin;
        Vector2 wheelAnchorMax;
        Vector2 wheel2AnchorMin;
        Vector2 wheel2AnchorMax;
        wheelAnchorMin = new Vector2();
        wheelAnchorMax = new Vector2();
        wheel2AnchorMin = new Vector2();
        wheel2AnchorMax = new Vector2();
        // Anchors are copied from the prefab's first two children onto the reward box's two wheel
        // images. The wheels then sit where that vehicle's customise prefab places them, whatever
        // the vehicle's shape.
        wheelAnchorMin.x = vehicle.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMin.x;
        wheelAnchorMin.y = vehicle.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMin.y;
        wheelAnchorMax.x = vehicle.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMax.x;
        wheelAnchorMax.y = vehicle.transform.GetChild(0).gameObject.GetComponent<RectTransform>().anchorMax.y;
        wheel2AnchorMin.x = vehicle.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMin.x;
        wheel2AnchorMin.y = vehicle.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMin.y;
        wheel2AnchorMax.x = vehicle.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMax.x;
        wheel2AnchorMax.y = vehicle.transform.GetChild(1).gameObject.GetComponent<RectTransform>().anchorMax.y;
        wheel1.GetComponent<RectTransform>().anchorMin = wheelAnchorMin;
        wheel1.GetComponent<RectTransform>().anchorMax = wheelAnchorMax;
        wheel2.GetComponent<RectTransform>().anchorMin = wheel2AnchorMin;
        wheel2.GetComponent<RectTransform>().anchorMax = wheel2AnchorMax;
    }

    //Method used to update world buttons selection panel
    public void UpdateUnlockedWorlds()
    {
        //Unlocks and bonus stage unlocks
        LevelClass lvl = DataStorage.current.listOfLevels.Find(delegate (LevelClass Lvl) { return Lvl.levelID == DataStorage.current.worldsUnlocked * 40; });
        // The looked-up level is the last one of the newest unlocked world; with worldsUnlocked at
        // 2 it looks for level 80. If that level has at least one star, the next world unlocks. At
        // most one world unlocks per call.
        if(lvl != null && lvl.starsCount > 0)
        {
            // Turning pop-ups off also stops the inactivity reminder and the upgrade reminders.
            DataStorage.current.disablePopUps = true;
            DataStorage.current.worldsUnlocked +=1;
            AchievementControll.instance.UpdateUnlocksAchievement(1, UnlocksAchievement.UnlocksAchievementType.unlockWorld);
            // After the increment, worldsUnlocked - 1 is the world just finished, so finishing
            // world 2 adds the bonus level for world 2.
            DataStorage.current.listOfBonusLevels.Add(new BonusLevelClass(DataStorage.current.worldsUnlocked - 1));
            UnlockTimerScript.instance.LockVehicleForSpecificTime();
        }
        //Enable/Disable world select buttons
        for(int i = 0; i < PlayerPrefs_Manager.numberOfWorlds; i++)
        {
            if (i <= DataStorage.current.worldsUnlocked - 1)
            {
                worldSelectButtons[i].GetComponent<Button>().interactable = true;
                worldSelectButtons[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                worldSelectButtons[i].GetComponent<Button>().interactable = false;
                worldSelectButtons[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        //Bonus Levels
        foreach (BonusLevelClass bonusLevel in DataStorage.current.listOfBonusLevels)
        {
            // A bonus world that is not yet completed keeps its button visible.
            if (!bonusLevel.isCompleted)
            {
                bonusSelectButtons[bonusLevel.bonusWorldID - 1].SetActive(true);
            }
            else
            {
                // A completed bonus level stays visible but not clickable until bonusLevelTimeOut,
                // compared against local time. After that moment its button is hidden.
                int check = bonusLevel.bonusLevelTimeOut.CompareTo(System.DateTime.Now);
                if (check < 0)
                {
                    bonusSelectButtons[bonusLevel.bonusWorldID - 1].SetActive(false);
                }
                else
                {
                    bonusSelectButtons[bonusLevel.bonusWorldID - 1].SetActive(true);
                    bonusSelectButtons[bonusLevel.bonusWorldID - 1].GetComponent<Button>().interactable = false;
                }
            }      
        }
    }

    //Method used for world and vehicle select navigation
    public void ChooseTerrain(int terrainNo)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMain.SetActive(false);   
        WorldMapNavigation.instance.MoveToAnotherWorld(terrainNo);
        DataStorage.current.worldSelected = terrainNo;
        //World struct
        if (!DataStorage.current.listOfWorlds.Exists((WorldClass world) => world.worldID == terrainNo))
        {
            DataStorage.current.listOfWorlds.Add(new WorldClass(terrainNo));
        }
        //Wheel struct
        if(DataStorage.current.listOfWheels.Count < terrainNo * 40)
        {
            for(int i = (terrainNo - 1) * 40 + 1; i <= terrainNo * 40; i++)
            {
                // Only wheel IDs 1 to 3 start unlocked; every other new wheel keeps the lock state
                // its constructor gives it.
                if (i < 4)
                {
                    DataStorage.current.listOfWheels.Add(new WheelsClass(i));
                    DataStorage.current.listOfWheels[i - 1].isLocked = false;
                }
                else
                {
                    DataStorage.current.listOfWheels.Add(new WheelsClass(i));
                }
            }
        }
        //Vehicle select buttons
        int[] combination = PlayerPrefs_Manager.ReturnVehicleCombination(terrainNo);
        for(int i = 0; i < 4; i++)
        {
            vehicleSelectButtons[i].GetComponent<Image>().sprite = unlockedVehicles[combination[i] - 1];
            vehicleSelectButtons[i].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = lockedVehicles[combination[i] - 1];
        }
        //Unlock vehicles in specific order
        for (int i = 0; i < 4; i++)
        {
            // temp and tempInc copy i for the click lambda. A C# for loop shares one i across
            // iterations, so without the copies every handler would see its final value of 4.
            int temp = i;
            int tempInc = temp + 1;
            // Clearing old listeners stops clicks from also firing handlers left over from an
            // earlier world choice.
            vehicleSelectButtons[i].GetComponent<Button>().onClick.RemoveAllListeners();
            if (!DataStorage.current.listOfWorlds[terrainNo - 1].lockedVehicles[i])
            {
                vehicleSelectButtons[i].transform.GetChild(0).gameObject.SetActive(false);
                vehicleSelectButtons[i].gameObject.GetComponent<Button>().interactable = true;
                // Timer index i - 1 belongs to slot i, so slots 2 to 4 map to timers 0 to 2. An
                // unlocked slot needs no countdown, so its timer is disabled.
                if(temp > 0) //Disable next button timer
                {
                    UnlockTimerScript.instance.DisableTimer(i-1);
                }
            }
            else
            {
                vehicleSelectButtons[i].transform.GetChild(0).gameObject.SetActive(true);
                vehicleSelectButtons[i].gameObject.GetComponent<Button>().interactable = false;
                //Enable next timer only if previous vehicle is unlocked
                if (!DataStorage.current.listOfWorlds[terrainNo-1].lockedVehicles[i-1])
                {
                    UnlockTimerScript.instance.EnableTimer(i-1);
                }             
            }

            vehicleSelectButtons[i].GetComponent<Button>().onClick.AddListener(() => {
                // Passes the global vehicle ID and the 1-based slot number.
                ChooseVehicle(combination[temp], tempInc);
            });
        }
        InventoryManager.instance.CheckIfPartIsAvailableForAllVehicles(terrainNo);
    }

    //Method used to delay vehicle select screen
    public void EnableVehiclePanelWithDelay(float delay)
    {
        // Invoke finds EnableVehiclePanel by name after delay seconds, so renaming that method
        // breaks this call.
        Invoke("EnableVehiclePanel", delay);
    }
    void EnableVehiclePanel()
    {
        panelWorldSelect.SetActive(false);
        panelVehicleSelect.SetActive(true);
    }

    //Method used to select vehicle
    void ChooseVehicle(int vehicleNo, int slot)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelMain.SetActive(false);
        //Vehicle struct
        if (!DataStorage.current.listOfVehicles.Exists((VehicleClass veh) => veh.vehicleID == vehicleNo))
        {
            DataStorage.current.listOfVehicles.Add(new VehicleClass(vehicleNo));
        }
        VehicleClass vehicle = DataStorage.current.listOfVehicles.Find(delegate (VehicleClass Veh) { return Veh.vehicleID == vehicleNo; });
        // A new record gets the first wheel of the current world, for example wheel 41 in world 2.
        if(vehicle.wheelsSelected == 0)
        {
            vehicle.wheelsSelected = 1 + ((DataStorage.current.worldSelected - 1) * 40);
        }
        // Slot 1 has no unlock notification to reset.
        if (slot > 1) //Reset timer notification
        {
            UnlockTimerScript.instance.DisableVehicleNotification(slot);
        }
        //Check if vehicle is unlocked for that world
        if (!DataStorage.current.listOfWorlds[DataStorage.current.worldSelected - 1].lockedVehicles[slot - 1])
        {
            // vehicleSelected counts slots across worlds: world 2, slot 3 gives 3 + 4 = 7.
            DataStorage.current.vehicleSelected = slot + ((DataStorage.current.worldSelected-1) * 4);
            UpgradeCheckScript.instance.CheckIfUpgradeIsAvailable();
            UpgradeCheckScript.instance.ResetAll();
            InventoryManager.instance.ResetAll();
            // Wires the level buttons for this slot and hides the vehicle panel before the
            // upgrades panel is shown.
            UpdateLevelsPerWorld(slot);
            ActivateUpgradesPanel();
        }
        InventoryManager.instance.CheckIfPartIsAvailableForSpecificVehicle(vehicleNo);
    }

    //Method used to activate upgrade panel
    void ActivateUpgradesPanel()
    {
        panelUpgrades.SetActive(true);
    }

    //Method used to update levels and enable correct ones
    void UpdateLevelsPerWorld(int slot)
    {
        // Each slot owns ten consecutive levels inside its world's block of 40. World 2, slot 3
        // gives 20 + 40 + 1 = 61 through 70.
        for (int i = 0; i < 10; i++)
        {
            int temp = ((slot-1) * 10) + ((DataStorage.current.worldSelected-1) * 40) + i + 1;
            levelSelectButtons[i].GetComponent<MenuStars>().levelNumber = temp;
            levelSelectButtons[i].GetComponent<MenuStars>().EnableUnlockedLevels();
            levelSelectButtons[i].GetComponent<Button>().onClick.RemoveAllListeners();
            // temp is declared inside the loop, so each handler keeps its own level number.
            levelSelectButtons[i].GetComponent<Button>().onClick.AddListener(() => {
                LevelSelect(temp);
            });
        }
        panelMain.SetActive(false);
        panelVehicleSelect.SetActive(false);
    }

    //Method used for level navigation
    public void LevelSelect(int lvlNumber)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        //Check current amount of fuel stored
        if(DataStorage.current.availableFuels > 0)
        {
            DataStorage.current.gameMode = "Classic";
            FuelManager.instance.DecreaseFuels();
            DataStorage.current.levelSelected = lvlNumber;
            // The target scene is stored in DataStorage.current before the loading scene is
            // opened, so it is already in place when that scene starts.
            DataStorage.current.sceneToLoad = ReferencesScript.GAME_SCENE;
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
        }
        else
        {
            CallPopUpPanel(true, false, false, true,  "Out of energy. Please refuel!");
        }
    }

    //Method used to choose bonus world and activate panel
    public void ActivateBonusPanel()
    {
        panelMain.SetActive(false);
        panelWorldSelect.SetActive(false);
        panelBonusWorld.SetActive(true);
    }

    public void ActivateBonusPanelWithDelay(float delay, string name)
    {
        // Invoke looks up ActivateBonusPanel by name after delay seconds.
        Invoke("ActivateBonusPanel", delay);
    }
    //Method used to disable bonus panel
    public void DisableBonusPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelBonusWorld.SetActive(false);
        // Clearing bonusLevelCleared here keeps Start from jumping to world select the next time
        // the menu loads.
        DataStorage.current.bonusLevelCleared = false;
        panelWorldSelect.SetActive(true);
    }

    //Method used to update coins
    public void UpdateCoins()
    {
        dollarsText.text = DataStorage.current.totalCash.ToString();
        goldText.text = DataStorage.current.totalGold.ToString();
    }

    //Method sued when player clicked on purchase vehicle
    public void OnPurchaseVehicleClicked(int vehicle)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        panelPurchaseVehicle.SetActive(true);
        // The vehicle-unlock action is armed as soon as the purchase panel opens. BuyWithDollars
        // and BuyWithGold only add the currency choice on top.
        SetActionToPerform(false, false, true);
        prices = PlayerPrefs_Manager.ReturnVehiclePricesPerWorld(DataStorage.current.worldSelected);
        // Prices are read by slot. For vehicle 3, the dollar price comes from index 1 and the gold
        // price from index 4, so slots 2 to 4 use dollar indices 0 to 2 and gold indices 3 to 5.
        dollarPrice.text = prices[vehicle - 2].ToString();
        goldPrice.text = prices[vehicle+1].ToString();
        vehicleToUnlock = vehicle;
    }

    //Method used to call pop up panel 
    public void CallPopUpPanel(bool popup, bool yes, bool no, bool back, string description)
    {
        // Each flag sets the visibility of one element. Questions pass yes and no together, and
        // notices pass back alone.
        panelPopUp.SetActive(popup);
        yesButtonPopUp.SetActive(yes);
        noButtonPopUp.SetActive(no);
        backButtonPopUp.SetActive(back);
        popUpText.text = description;
    }

    //Method used to buy vehicle with dollars
    public void BuyWithDollars()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        buyWithGold = false;
        SetActionToPerform(false, false, true);
        CallPopUpPanel(true, true, true, false, "Are You Sure?");
    }

    //Method used to buy vehicle with gold
    public void BuyWithGold()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        buyWithGold = true;
        SetActionToPerform(false, false, true);
        CallPopUpPanel(true, true, true, false, "Are You Sure?");
    }

    //Method used when player clicked on updating part
    public void OnUpgradeVehicleClicked(int upgradeID)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        switch (upgradeID)
        {
            case 1: //Engine
                SetUpgradePart(true,true,false,false,false);
                break;
            case 2: //Suspension
                SetUpgradePart(true, false, true, false, false);
                break;
            case 3: //Tires
                SetUpgradePart(true, false, false, true, false);
                break;
            case 4: //4wd
                SetUpgradePart(true, false, false, false, true);
                break;
        }
        CallPopUpPanel(true, true, true, false, "Are you sure you want to purchase this upgrade?");
    }

    //Method used to close popup
    public void ClosePopUpPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Clears every pending flag as well as the pop-up, so a later confirmation cannot act on a
        // choice the player cancelled.
        CallPopUpPanel(false,false,false, false, string.Empty);
        SetActionToPerform(false, false, false);
        SetUnlockItem(false, false, false);
        SetUnlockItemBonusStage(false, false);
        SetUpgradePart(false, false, false, false, false);
    }

    //Method used when player confirm purchase
    public void ConfirmPurchase()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // The first armed action wins, in this order: ads, then gold fuel, then vehicle purchase,
        // then upgrades.
        if (showAdVideo)
        {
            // This branch only starts the matching rewarded video; the unlock itself is applied in
            // GiveReward, not here.
            if(unlockFuel)
                AdvertisementManager.instance.ShowRefuelRewardedVideo();
            else if(unlockColor || bonusUnlockColor)
                AdvertisementManager.instance.ShowUnlockColorRewardedVideo();
            else if(unlockWheel || bonusUnlockWheel)
                AdvertisementManager.instance.ShowUnlockWheelRewardedVideo();
        }
        else if(buyFuel)
        {
            // A fuel purchase needs at least 20 gold, checked here before FuelManager is asked to
            // buy.
            if(DataStorage.current.totalGold >= 20)
            {
                FuelManager.instance.BuyFuelWithGold();
                CallPopUpPanel(false, false, false, false, string.Empty);
                instance.UpdateCoins();
            }
            else
            {
                CallPopUpPanel(true, false, false, true, "Not enough gold!");
            }
        }
        else if(unlockVehicle)
        {
            if (buyWithGold)
            {
                // The price is parsed back from the label filled by OnPurchaseVehicleClicked, so
                // that label must still hold a plain integer when the player confirms.
                int price = int.Parse(goldPrice.text);
                if(price <= DataStorage.current.totalGold)
                {
                    DataStorage.current.totalGold -= price;
                    // vehicleToUnlock - 2 turns slots 2 to 4 into indices 0 to 2 for ClaimReward.
                    UnlockTimerScript.instance.ClaimReward(vehicleToUnlock - 2);
                    panelPurchaseVehicle.SetActive(false);
                    CallPopUpPanel(false, false, false, false, string.Empty);
                    UpdateCoins();
                }
                else
                {
                    CallPopUpPanel(true, false, false, true, "Not enough gold!");
                }
            }
            else
            {
                int price = int.Parse(dollarPrice.text);
                if(price <= DataStorage.current.totalCash)
                {
                    DataStorage.current.totalCash -= price;
                    UnlockTimerScript.instance.ClaimReward(vehicleToUnlock - 2);
                    panelPurchaseVehicle.SetActive(false);
                    CallPopUpPanel(false, false, false, false, string.Empty);
                    UpdateCoins();
                }
                else
                {
                    CallPopUpPanel(true, false, false, true, "Not enough money!");
                }
            }
        }
        else if(upgradeVehicle)
        {
            // OnUpgradeVehicleClicked arms exactly one part flag, so only one upgrade runs per
            // confirmation.
            if (upgradeEngine)
            {
                UpgradeCheckScript.instance.UpgradeEngine();
            }
            else if (upgradeSuspension)
            {
                UpgradeCheckScript.instance.UpgradeSuspension();
            }
            else if (upgradeTires)
            {
                UpgradeCheckScript.instance.UpgradeTires();
            }
            else if (upgrade4WD)
            {
                UpgradeCheckScript.instance.Upgrade4WD();
            }
        }
    }

    //Method used when player clicked on Fuel Icon (Energy bar)
    public void GetFuelWithGold()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // 20 is the fuel cap used both here and in OnFreeFuelClicked.
        if(DataStorage.current.availableFuels < 20)
        {
            CallPopUpPanel(true, true, true, false, "Do you want to buy fuel with gold?");
            SetActionToPerform(true, false, false);
        }
        else
        {
            CallPopUpPanel(true, false, false, true, "You have reached maximum amount of fuels!");
            SetActionToPerform(false, false, false);
        }
    }

    //Method used when player clicked on free fuel
    public void OnFreeFuelClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Starts a new ad session, so the first video of this session gives single fuel.
        adsWatched = 0;
        if (DataStorage.current.availableFuels < 20)
        {
            CallPopUpPanel(true, true, true, false, "Do you want to watch Video to get free fuel?");
            SetUnlockItem(true, false, false);
            SetActionToPerform(false, true, false);          
        }
        else
        {
            CallPopUpPanel(true, false, false, true, "You have reached maximum amount of fuels!");
            SetActionToPerform(false, false, false);
            SetActionToPerform(false, false, false);
        }
    }

    //Method used when player clicked on locked color button
    public void OnLockedColorButtonClicked(int color)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        CallPopUpPanel(true, true, true, false, "Do you want to watch Video to unlock this color?");
        // Stored 1-based for GiveReward; only the ad action is armed here.
        colorToUnlock = color;
        SetActionToPerform(false, true, false);
    }

    //Method used when player clicked on locked wheel button
    public void OnLockedWheelButtonClicked(int wheel)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        CallPopUpPanel(true, true, true, false, "Do you want to watch Video to unlock this wheel?");
        wheelToUnlock = wheel;
        SetActionToPerform(false, true, false);
    }

    //Method used when player click on wheel inside in bonus level
    public void OnUnlockWheelBonusStage(int wheel)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        CallPopUpPanel(true, true, true, false, "Do you want to watch Video to unlock this wheel?");
        wheelToUnlock = wheel;
        SetUnlockItemBonusStage(true, false);
        SetActionToPerform(false, true, false);
    }

    //Method used when player clicked on color in bonus level
    public void OnUnlockColorBonusStage(int color)
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        CallPopUpPanel(true, true, true, false, "Do you want to watch Video to unlock this color?");
        colorToUnlock = color;
        SetUnlockItemBonusStage(false, true);
        SetActionToPerform(false, true, false);
    }
    
    //Method used when there is no add available 
    public void NoAdsMethod()
    {
        // Clears the action and item flags so a later Yes cannot retry the video. The back button
        // closes the notice.
        CallPopUpPanel(true,false,false,true,"There are no ads currently, please try again later!");
        SetActionToPerform(false, false, false);
        SetUnlockItem(false, false, false);
    }

    //Method used to give reward to player
    public void GiveReward()
    {
        // The branches are separate ifs, so every armed item flag is rewarded in one call; callers
        // arm one item at a time.
        if(unlockFuel)
        {
            // The first video in a session gives one fuel, and each later one gives two.
            if (adsWatched > 0)
            { FuelManager.instance.FuelAsAdReward(); FuelManager.instance.FuelAsAdReward(); }
            else
            {
                FuelManager.instance.FuelAsAdReward();
            }              
            
            adsWatched++;

            // adsWatched is at least 1 at this point, so the 2x offer repeats whenever fuel is
            // below 19, leaving room for the two extra fuels.
            if(adsWatched > 0 && DataStorage.current.availableFuels < 19)
            {
                CallPopUpPanel(true, true, true, false, "Do you want to watch Video to get 2x fuel?");
                SetUnlockItem(true, false, false);
                SetActionToPerform(false, true, false);
            }
            else
            {
                SetUnlockItem(false, false, false);
                SetActionToPerform(false, false, false);
                CallPopUpPanel(false, false, false, false, string.Empty);
            }
        }
        if(unlockColor)
        {
            // The colour index is 1-based; the vehicle is found by ID.
            DataStorage.current.listOfVehicles.Find(delegate (VehicleClass Veh) { return Veh.vehicleID == DataStorage.current.vehicleSelected; }).lockedColors[colorToUnlock - 1] = false;
            ChooseColorAndWheelsScript.instance.UpdateColor();
            SetUnlockItem(false, false, false);
            SetActionToPerform(false, false, false);
            CallPopUpPanel(false, false, false, false, string.Empty);
        }
        if(unlockWheel)
        {
            // Wheel IDs are 1-based, so wheel 41 is stored at listOfWheels[40].
            DataStorage.current.listOfWheels[wheelToUnlock - 1].isLocked = false;
            ChooseColorAndWheelsScript.instance.UpdateWheels();
            SetUnlockItem(false, false, false);
            SetActionToPerform(false, false, false);
            CallPopUpPanel(false, false, false, false, string.Empty);
        }
        if(bonusUnlockWheel)
        {
            DataStorage.current.listOfWheels[wheelToUnlock - 1].isLocked = false;
            // The bonus paths refresh the bonus level's requirements instead of the customise
            // panels.
            BonusLevels.instance.UpdateRequirements();
            SetUnlockItem(false, false, false);
            SetUnlockItemBonusStage(false,false);
            CallPopUpPanel(false, false, false, false, string.Empty);
        }
        if(bonusUnlockColor)
        {
            // The bonus path finds the vehicle by ID too.
            DataStorage.current.listOfVehicles.Find(delegate (VehicleClass Veh) { return Veh.vehicleID == DataStorage.current.vehicleSelected; }).lockedColors[colorToUnlock - 1] = false;
            BonusLevels.instance.UpdateRequirements();
            SetUnlockItem(false, false, false);
            SetUnlockItemBonusStage(false,false);
            CallPopUpPanel(false, false, false, false, string.Empty);
        }
    }

    //Method used to choose item to unlock
    public void SetUnlockItem(bool fuel, bool color, bool wheel)
    {
        unlockFuel = fuel;
        unlockColor = color;
        unlockWheel = wheel;
    }

    //Method used to choose action to perform
    public void SetActionToPerform(bool fuel, bool ads, bool vehicle)
    {
        // Writes all three flags at once, so arming one action clears the other two.
        buyFuel = fuel;
        showAdVideo = ads;
        unlockVehicle = vehicle;
    }

    //Method used to set unlock item
    public void SetUnlockItemBonusStage(bool bonusWheel, bool bonusColor)
    {
        bonusUnlockWheel = bonusWheel;
        bonusUnlockColor = bonusColor;

    }

    //Method used to set upgrade part
    public void SetUpgradePart(bool upgrade, bool engine, bool suspension, bool tires, bool fourWD)
    {
        // Writes all five flags at once, so choosing one part clears any part picked earlier.
        upgradeVehicle = upgrade;
        upgradeEngine = engine;
        upgradeSuspension = suspension;
        upgradeTires = tires;
        upgrade4WD = fourWD;
    }

    //Method used when player choose yes on 'are you sure you want to exit' panel
    public void OnYesButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Interstitial ads are released before quitting. Application.Quit has no effect in the
        // editor.
        AdvertisementManager.instance.DestroyInterstitials();
        Application.Quit();
    }

    //Method used to exit game
    public void OnExitButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        ShowExitPanel();
    }

    //Method used to display exit panel
    public void ShowExitPanel()
    {
        // Hides main so the Escape chain in Update sees only the exit panel and returns to main on
        // the next press.
        panelMain.SetActive(false);
        panelExit.SetActive(true);
    }

  
}
