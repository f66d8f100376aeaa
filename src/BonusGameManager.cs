/*
 * Runs a bonus-level scene: the start, pause, quit and win panels, the refuel pop-up, the prize
 * for the current stage, and the tally shown when the run ends. SetLocalVariables must run before
 * LevelWinStatistics, because it sets the timer and fills the reward arrays and prize counters
 * that the payout reads. TapToPlayButton starts the run, and the event methods (CollectCoin,
 * FlipsPerformed and others) raise counters during play. LevelWin stops the timer and, one second
 * later, ActivatePanel calls LevelWinStatistics. That pays the prize into DataStorage.current and
 * starts LevelWinAnimations, which ends in EnableButtons and a save. Each step finds the
 * bonus-level record by DataStorage.current.bonusWorldSelected.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class BonusGameManager : MonoBehaviour 
{

	/// <summary>
	/// Assigned in Start, not Awake, so another script that reads it before this Start runs still
	/// sees whatever value it held before.
	/// </summary>
	public static BonusGameManager instance;
	
	[Header("Text Items")]
	public TextMeshProUGUI inGameCoinsText;
	public TextMeshProUGUI additionalText;
	public TextMeshProUGUI timeLeftText;
	public TextMeshProUGUI coinsCollectedText;
	public TextMeshProUGUI distancePassedText;
	public TextMeshProUGUI flipsPerformedText;
	public TextMeshProUGUI backFlipsPerformedText;
	public TextMeshProUGUI airTimesPerformedText;
	public TextMeshProUGUI dollarsEarnedText;
	public TextMeshProUGUI goldEarnedText;
    public TextMeshProUGUI rewardTextStartPanel;
    public TextMeshProUGUI rewardTextLevelWin;
    public TextMeshProUGUI reminderText;
    public TextMeshProUGUI fuelNumberText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI goldText;
    public TextMeshProUGUI moneyText;

	//=========ANIMATIONS=================
	[Header("Animations")]
	public Transform timeLeftPosition;
    public Transform coinsPosition;
    public Transform distancePosition;
    public Transform flipsPosition;
    public Transform backFlipsPosition;
    public Transform airTimesPosition;
    public Transform dollarsPosition;
    public Transform goldPosition;
    public Animator rewardAnimator;

    //========PANELS=============
    [Header("Panels")]
    public GameObject startPanel;
    public GameObject pausePanel;
    public GameObject winPanel;
    public GameObject quitPanel;
    public GameObject playingPanel;
    public GameObject messagePanel;
    public GameObject reminderPanel;
    public GameObject headerPanel;
	
	//========CANVAS ITEMS============
    [Header("Canvas Elements")]
	public GameObject buttonPause;
	public GameObject buttonNext;
	public GameObject buttonRestart;
    public GameObject buttonHome;
    public GameObject watchVideoButton;
    public GameObject goldRefuelButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject fuelParent;
    public GameObject cancelButton;
    public Image rewardIconStartPanel;
    public Image rewardIconLevelWin;
    public Sprite[] rewardSprites;
	
	//==========TIMER================
    [Header("Timer")]
	public TimerScript timer;
	

	//========Local variables==================
	int distance;
	int flipsPerformed;
	int backFlipsPerformed;
	int airTimePerformed;
	int dollarsEarned;
	int goldEarned;
	int coinsCollected;
    /// <summary>
    /// Prize type for each stage, indexed by currentLevel - 1: 1 is money, 2 is gold, and any other
    /// value is handled as a part.
    /// </summary>
    int[] rewardsCombinationArray;
    int[] moneyRewardsArray;
    int[] goldRewardsArray;
    int[] partsRewardsArray;
    /// <summary>
    /// How many stages of each prize type fall in stages 1 through currentLevel, so count - 1
    /// indexes the current stage's prize in that type's own array.
    /// </summary>
    int moneyPrizesCollected;
    int goldPrizesCollected;
    int partPrizesCollected;
    /// <summary>
    /// Decoded from a three-digit part code in SetLocalVariables and read again in
    /// LevelWinStatistics to grant the part.
    /// </summary>
    int partVehicle;
    int partCategory;
    int partLevel;
    /// <summary>
    /// Rewarded videos finished in this scene; Reward pays one fuel for the first and two for each
    /// later one.
    /// </summary>
    int adsWatched;

	/// <summary>
	/// Keeps ActivatePanel from running its win steps a second time if it is invoked again.
	/// </summary>
	bool isActivated;
    /// <summary>
    /// Which refuel option the player picked; set together by SetAction and read by
    /// OnYesButtonClickedFuel.
    /// </summary>
    bool fuelAd;
    bool fuelGold;

	/// <summary>
	/// Only x is read, as the base time limit for stage 1.
	/// </summary>
	Vector2 goalTimer;

	
	//Singleton method
	void Start()
	{
		instance = this;
        buttonPause.SetActive(false);
        // Looks up the bonus-level record for the selected world; SetLocalVariables and
        // LevelWinStatistics repeat the same lookup.
        BonusLevelClass bonusLevel = DataStorage.current.listOfBonusLevels.Find(bon => bon.bonusWorldID == DataStorage.current.bonusWorldSelected);
        // The welcome shows once per world. The cleared flag changes only in memory, and the only
        // save in this class is the one in EnableButtons after a finished run.
        if (bonusLevel.firstVisit == true)
        {
            reminderText.text = "Welcome to bonus level " + bonusLevel.currentLevel + "!\nBeat the timer and win the grand prize!";
            reminderPanel.SetActive(true);
            bonusLevel.firstVisit = false;
        }
        SoundManager.instance.UpdateAudio();
        // GameBg is indexed by vehicleSelected - 1, so vehicle numbers start at 1.
        SoundManager.instance.PlayMusic(SoundManager.instance.GameBg[DataStorage.current.vehicleSelected - 1]);
	}

    void Update ()
    {
        // Escape is checked from the most specific state to the least: pause, then quit, then
        // start pause, then the win screen, then closing the pop-up. The order decides which
        // action one press takes.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Unpauses the game as it's already paused
            if (pausePanel.activeSelf && !messagePanel.activeSelf)
            {
                UnpauseGame();
            }
            else if (quitPanel.activeSelf)
            {
                //Closes/Cancels the quit panel
                OnButtonNoQuitPanel();
            }
            else if (!startPanel.activeSelf && !winPanel.activeSelf && !messagePanel.activeSelf)
            {
                //Pause the game when you are playing the game
                PauseGame();
            }
            else if (winPanel.activeSelf && !messagePanel.activeSelf)
            {
                //Quits to main menu panel after the game is cleared
                OnButtonYesQuitPanel();
            }
            else if (messagePanel.activeSelf)
            {
                // Passing all false and an empty description hides the pop-up and every button in
                // it.
                ActivatePopUpPanel(false, false, false, false, false, false, false, 0, string.Empty);
            }
        }

        // The win screen is not paused, as on focus loss, so its results stay shown.
        if (Input.GetKeyDown(KeyCode.Menu) && !winPanel.activeSelf)
        {
            //Pause the game when you are playing the game
            PauseGame();
        }
    }
	
	//Once reminder panel is showned we can close it. This is the method that will close it
	public void CloseReminderPanel()
	{
        reminderPanel.SetActive(false);
	}

    /// <summary>
    /// The time limit drops 0.5 seconds per stage: with winTimer.x = 60 at stage 5, the timer
    /// starts at 60 - 4 * 0.5 = 58.
    /// </summary>
    public void SetLocalVariables(Vector2 winTimer)
    {
        goalTimer = winTimer;
        BonusLevelClass bonusLevel = DataStorage.current.listOfBonusLevels.Find(bon => bon.bonusWorldID == DataStorage.current.bonusWorldSelected);
        timer.timerValue = goalTimer.x - (bonusLevel.currentLevel - 1) * 0.5f;

        rewardsCombinationArray = AchievementTiers.ReturnBonusCombination(DataStorage.current.bonusWorldSelected);
        moneyRewardsArray = AchievementTiers.ReturnMoneyRewards(DataStorage.current.bonusWorldSelected);
        goldRewardsArray = AchievementTiers.ReturnGoldRewards(DataStorage.current.bonusWorldSelected);
        partsRewardsArray = AchievementTiers.ReturnPartRewards(DataStorage.current.bonusWorldSelected);

        // The loop includes the current stage, so the counter for the current prize type is at
        // least 1 and count - 1 below is a valid index. For example, types [1,2,1,...] at stage 3
        // give money 2 and gold 1, so the prize is moneyRewardsArray[1].
        for (int i = 0; i < bonusLevel.currentLevel; i++)
        {
            if (rewardsCombinationArray[i] == 1)
            {
                moneyPrizesCollected++;
            }
            else if (rewardsCombinationArray[i] == 2)
            {
                goldPrizesCollected++;
            }
            else
            {
                partPrizesCollected++;
            }
        }

        if (rewardsCombinationArray[bonusLevel.currentLevel - 1] == 1)
        {
            rewardTextLevelWin.text = moneyRewardsArray[moneyPrizesCollected - 1].ToString();
            rewardTextStartPanel.text = moneyRewardsArray[moneyPrizesCollected - 1].ToString();
        }
        else if (rewardsCombinationArray[bonusLevel.currentLevel - 1] == 2)
        {
            rewardTextLevelWin.text = goldRewardsArray[goldPrizesCollected - 1].ToString();
            rewardTextStartPanel.text = goldRewardsArray[goldPrizesCollected - 1].ToString();
        }
        else
        {
            // Part codes read as vehicle, category, tier digits. For example, 213 gives vehicle
            // 213 / 100 = 2, category (213 - 200) / 10 = 1 and tier 213 % 10 = 3, which shows
            // "ENGINE TIER 3".
            partVehicle = partsRewardsArray[partPrizesCollected - 1] / 100;
            partCategory = (partsRewardsArray[partPrizesCollected - 1] - (partVehicle * 100)) / 10;
            partLevel = (partsRewardsArray[partPrizesCollected - 1]) % 10;
            // A category outside 1 to 4 leaves both reward texts as they were.
            switch (partCategory)
            {
                case 1:
                    rewardTextLevelWin.text = "ENGINE TIER " + partLevel;
                    rewardTextStartPanel.text = "ENGINE TIER " + partLevel;
                    break;
                case 2:
                    rewardTextLevelWin.text = "SUSPENSION TIER " + partLevel;
                    rewardTextStartPanel.text = "SUSPENSION TIER " + partLevel;
                    break;
                case 3:
                    rewardTextLevelWin.text = "TIRES TIER " + partLevel;
                    rewardTextStartPanel.text = "TIRES TIER " + partLevel;
                    break;
                case 4:
                    rewardTextLevelWin.text = "4WD TIER " + partLevel;
                    rewardTextStartPanel.text = "4WD TIER " + partLevel;
                    break;
            }
        }
        // Types other than 1, 2 and 3 are counted as parts above but set no icon here. Part icons
        // come from progressBarIcon, indexed by vehicle number - 1.
        switch (rewardsCombinationArray[bonusLevel.currentLevel - 1])
        {
            case 1:
                rewardIconStartPanel.sprite = rewardSprites[0];
                rewardIconLevelWin.sprite = rewardSprites[0];
                break;
            case 2:
                rewardIconStartPanel.sprite = rewardSprites[1];
                rewardIconLevelWin.sprite = rewardSprites[1];
                break;
            case 3:
                rewardIconStartPanel.sprite = ReferencesScript.instance.progressBarIcon[partVehicle - 1];
                rewardIconLevelWin.sprite = ReferencesScript.instance.progressBarIcon[partVehicle - 1];
                break;
        }
    }
	
	//Updates collected coins text
	public void CollectCoin()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.CoinPickUp);
		coinsCollected++;
		// The HUD shows only this scene's count; coins go into total cash in LevelWinStatistics.
		inGameCoinsText.text = coinsCollected.ToString();
	}
	
	//Updates flips text
	public void FlipsPerformed()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);
        additionalText.text = "FLIP: x 1";
        // The message is cleared by DisableText 1.5 seconds later; the counter rises after the
        // coroutine has started.
        StartCoroutine(DisableText());
		flipsPerformed++;
	}
	
	//Updates back  flips text
	public void BackFlipsPerformed()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);
        additionalText.text = "BACK FLIP: x 1";
        StartCoroutine(DisableText());
		backFlipsPerformed++;
	}
	
	//Updates air time text
	public void AirTimePerformed()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);
        additionalText.text = "AIR TIME: x 1";
        StartCoroutine(DisableText());
		airTimePerformed++;
	}
	
	/// <summary>
	/// WaitForSeconds runs on scaled time, so while PauseGame holds timeScale at 0 the clear waits
	/// until play resumes.
	/// </summary>
	IEnumerator DisableText()
	{
		yield return new WaitForSeconds(1.5f);
        additionalText.text = string.Empty;
	}

	//Updates additional text, used for 360, 720 ramps
	public void UpdateText(string text)
	{
		additionalText.text = text;
        StartCoroutine(DisableText());
	}

    //Brings the pop up in view for buying fuel.
    //Checks to see how many fuels are left
    public void OnFuelClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Fuel counts of exactly 3 or 1 get the warning text; every other count gets the plain
        // "Refuel" title with the same buttons.
        if (DataStorage.current.availableFuels == 3 || DataStorage.current.availableFuels == 1)
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are running out of fuel!");
        }
        else
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "Refuel");
        }
    }
    
    //Method that enables/disables pop up canvas items
    public void ActivatePopUpPanel(bool panel, bool watch, bool gold, bool yes, bool no, bool back, bool fuel, int fuelNo, string description)
    {
        messagePanel.SetActive(panel);
        watchVideoButton.SetActive(watch);
        goldRefuelButton.SetActive(gold);
        yesButton.SetActive(yes);
        noButton.SetActive(no);
        cancelButton.SetActive(back);
        fuelParent.SetActive(fuel);
        fuelNumberText.text = "x" + fuelNo.ToString();
        descriptionText.text = description;
    }

    //Sets action from video rewarded or gold buy button. 
    public void OnWatchButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // 20 fuels is the cap for buying; at 20 or more only the cancel button is offered.
        if (DataStorage.current.availableFuels < 20)
        {
            SetAction(true, false);
            // Records the video choice before the confirm pop-up, and shows x1, the amount the
            // first rewarded video pays.
            ActivatePopUpPanel(true, false, false, true, true, false, true, 1, "Do you want to watch video and earn");
        }
        else
        {
            ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "You have reached maximum amount of fuels!");
        }

    }
    //Sets action from video rewarded or gold buy button. 
    public void OnGoldButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        if (DataStorage.current.availableFuels < 20)
        {
            SetAction(false, true);
            // The text names 20 gold, matching the balance check in OnYesButtonClickedFuel, while
            // the pop-up shows x10 fuel.
            ActivatePopUpPanel(true, false, false, true, true, false, true, 10, "Do you want to spent 20 gold for");
        }
        else
        {
            ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "You have reached maximum amount of fuels!");
        }
    }

    //Checks what was clicked(video rewarded ad or gold buy)
    public void OnYesButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // fuelAd is tested first. SetAction always sets the two flags together, so only one of
        // them is true after a choice.
        if (fuelAd == true)
        {
            AdvertisementManager.instance.ShowRefuelRewardedVideo();
        }
        else if (fuelGold == true)
        {
            // Only the balance is checked here; the purchase itself, and any deduction, is left to
            // FuelManager.BuyFuelWithGold.
            if (DataStorage.current.totalGold >= 20)
            {
                FuelManager.instance.BuyFuelWithGold();
                ActivatePopUpPanel(false, false, false, false, false, false, false, 0, string.Empty);
            }
            else
            {
                ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "Not enough gold!");
            }
        }
    }

    //Once video ad is done rewards player with 2 fuels. 
    //Also checks to see if fuels are less than 19 in order to give user option to watch another ad for upcoming fuel
    public void Reward()
    {
        // The first video in this scene gives one FuelAsAdReward call and later ones give two, so
        // three videos give 1 + 2 + 2 = 5 calls.
        if (adsWatched > 0)
        {
            FuelManager.instance.FuelAsAdReward();
            FuelManager.instance.FuelAsAdReward();
        }
        else
        {
            FuelManager.instance.FuelAsAdReward();
        }
        
        adsWatched++;

        // adsWatched is at least 1 after the increment, so the repeat offer depends only on fuel
        // being below 19. The x2 shown matches the two calls a later video pays.
        if (adsWatched > 0 && DataStorage.current.availableFuels < 19)
        {
            ActivatePopUpPanel(true, false, false, true, true, false, true, 2, "Do you want to watch another video and get");
        }
        else
        {
            ActivatePopUpPanel(false, false, false, false, false, false, false, 0, string.Empty);
        }
    }

    //Called when there is no ads ready for display
    public void NoAdsMethod()
    {
        // Leaves only the cancel button, so the player can close the message but cannot retry from
        // it.
        ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "Video unavailable at the moment. Please try again later!");
    }

    //Rechecks itself to see what should be displayed.
    public void OnNoButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Returns to the same menu and titles that OnFuelClicked opens, using the same fuel 3 or 1
        // rule.
        if (DataStorage.current.availableFuels == 3 || DataStorage.current.availableFuels == 1)
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are running out of fuel!");
        }
        else
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "Refuel");
        }
    }

    //Closes out pop up panel
    public void OnBackButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Only the panel is hidden; its buttons keep their state until the next ActivatePopUpPanel
        // call sets them all again.
        messagePanel.SetActive(false);
    }

    //Cached used to track which option player has chosen
    void SetAction(bool ad, bool gold)
    {
        fuelAd = ad;
        fuelGold = gold;
    }

    //Tap to play button is clicked making player ready to go
    public void TapToPlayButton()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
		// Controls, engine sound and the timer all start on this tap, so the run clock begins at
		// the same moment the player can drive.
		Player.instance.EnableControls();
        Player.instance.EnableEngineSound(true);
        startPanel.SetActive (false);
		buttonPause.SetActive (true);
        timer.StartTimer();
	}
	
	//Pause the game
	public void PauseGame()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Mutes the engine here because timeScale 0 stops the game but not audio that is already
        // playing.
        Player.instance.EnableEngineSound(false);
        pausePanel.SetActive (true);
		playingPanel.SetActive (false);
		// Hides the win panel, which is why Update and OnApplicationFocus avoid calling this on
		// the win screen.
		winPanel.SetActive (false);
        SoundManager.instance.UpdateButtons();
        // timeScale 0 also freezes WaitForSeconds coroutines and Invoke calls, including the
        // delayed ActivatePanel.
        Time.timeScale = 0;
	}
	
	//Unpause the game
	public void UnpauseGame()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        Player.instance.EnableEngineSound(true);
        // Restores normal time before showing the HUD, so frozen coroutines and invokes resume.
        Time.timeScale = 1;
        pausePanel.SetActive (false);
		playingPanel.SetActive (true);
		winPanel.SetActive (false);
	}
	
	//Shows quit panel for quitting the game to main menu scene
	public void OnButtonQuitClicked()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        quitPanel.SetActive (true);
	}
	
	//Quits the game by loading main menu scene
	public void OnButtonYesQuitPanel()
	{
		SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
		// Quitting never counts as clearing the stage, whatever state the run was in.
		DataStorage.current.bonusLevelCleared = false;
        DataStorage.current.sceneToLoad = ReferencesScript.MAIN_SCENE;
        // The target scene is stored in sceneToLoad first, and the loading scene is opened in its
        // place.
        SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
	}
	
	//Incase player doesnt want to quit main game. User can press this method and close the quit panel
	public void OnButtonNoQuitPanel()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        quitPanel.SetActive (false);
	}

    public void ToggleSoundButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnSoundButtonClicked();
    }

    public void ToggleMusicButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnMusicButtonClicked();
    }

	//Level cleared . 
	public void LevelWin(int distancePassed)
	{
		// The timer is stopped before anything reads it; from here on, timerValue > 0 is the test
		// for a beaten stage.
		timer.StopTimer ();
		distance = distancePassed;
        AchievementControll.instance.UpdateLevelsCompletedAchievement(1);
        AchievementControll.instance.UpdatePerformancesAchievement(flipsPerformed, InGamePerformancesAchievement.InGamePerformancesType.frontFlips);
        AchievementControll.instance.UpdatePerformancesAchievement(backFlipsPerformed, InGamePerformancesAchievement.InGamePerformancesType.backFlips);
        AchievementControll.instance.UpdatePerformancesAchievement(airTimePerformed, InGamePerformancesAchievement.InGamePerformancesType.airTime);
        // Counts finished runs; NextLevel, RestartLevel and OnButtonHome show an interstitial only
        // when this equals exactly 6, then reset it to 0.
        DataStorage.current.restartCounter++;
		pausePanel.SetActive (false);
		playingPanel.SetActive (false);
		// Calls by method name after one second of scaled time, so renaming ActivatePanel breaks
		// this call without a compile error.
		Invoke ("ActivatePanel", 1.0f);
	}
	
	//Activates win panel
	public void ActivatePanel()
	{
		// The guard stops the sounds, win panel and payout in LevelWinStatistics from running
		// twice for one run.
		if(isActivated == false)
		{
			isActivated = true;
			Player.instance.DisableControls();
            Player.instance.EnableEngineSound(false);
			SoundManager.instance.PauseMusic();
            SoundManager.instance.PlaySound(SoundManager.instance.LevelWin);
			winPanel.SetActive (true);
			LevelWinStatistics ();
		}
	}
	
	//Goes to next bonus level.
	public void NextLevel()
	{
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        if (DataStorage.current.restartCounter == 6)
        {
            AdvertisementManager.instance.ShowInterstitialAfterSixGames();
            DataStorage.current.restartCounter = 0;
        }
        // Only this exit marks the stage cleared, and it is reachable only after a win with time
        // left, when EnableButtons shows Next.
        DataStorage.current.bonusLevelCleared = true;
        DataStorage.current.sceneToLoad = ReferencesScript.MAIN_SCENE;
        SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
	}
	
	//Restarts the current level
	public void RestartLevel()
	{
		SoundManager.instance.PlaySound (SoundManager.instance.ClickSound);
        //Buying fuel model
        if (DataStorage.current.availableFuels > 1)
        {
            // Resets time first because a restart can come from the pause panel, where timeScale
            // is 0.
            Time.timeScale = 1;
            FuelManager.instance.DecreaseFuels();
            FuelManager.instance.DecreaseFuels();
            if (DataStorage.current.restartCounter == 6)
            {
                AdvertisementManager.instance.ShowInterstitialAfterSixGames();
                DataStorage.current.restartCounter = 0;
            }
            DataStorage.current.bonusLevelCleared = false;
            DataStorage.current.sceneToLoad = ReferencesScript.BONUS_SCENE;
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
        }
        else
        {      
            // Shows the header with current balances so the player can see their gold before
            // choosing how to refuel.
            if(headerPanel.activeSelf == false)
            {
                headerPanel.SetActive(true);
                goldText.text = DataStorage.current.totalGold.ToString();
                moneyText.text = DataStorage.current.totalCash.ToString();
            }
             ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are out of fuel! Please refuel to restart current level!");
        }
	}
	
	//From level complete screen. Player clicks home button and returns back to main screen
	public void OnButtonHome()
	{
		SoundManager.instance.PlaySound (SoundManager.instance.ClickSound);
        if (DataStorage.current.restartCounter == 6)
        {
            AdvertisementManager.instance.ShowInterstitialAfterSixGames();
            DataStorage.current.restartCounter = 0;
        }
        DataStorage.current.bonusLevelCleared = false;
        DataStorage.current.sceneToLoad = ReferencesScript.MAIN_SCENE;
        SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
	}

	//Level win statistics
	//And add to players total big cash
	public void LevelWinStatistics()
	{
        BonusLevelClass bonusLevel = DataStorage.current.listOfBonusLevels.Find(bon => bon.bonusWorldID == DataStorage.current.bonusWorldSelected);
        // Taken before currentLevel may rise below, so the prize paid is the one for the stage
        // just played.
        int rewardIndex = bonusLevel.currentLevel - 1;
        // A stage counts as beaten only if time is left, and only a beaten stage pays its prize.
        // Collected coins are paid either way.
        if (timer.timerValue > 0)
        {
            // Stage 20 is the last: beating it marks the world completed and sets a timeout 24
            // hours from local now, and the level stays at 20.
            if (bonusLevel.currentLevel < 20)
            {
                bonusLevel.currentLevel += 1;
            }
            else
            {
                bonusLevel.isCompleted = true;
                bonusLevel.bonusLevelTimeOut = System.DateTime.Now.AddHours(24);
            }
            DataStorage.current.levelsCompleted++;
        }

		flipsPerformedText.text = flipsPerformed.ToString();
		backFlipsPerformedText.text = backFlipsPerformed.ToString();
		airTimesPerformedText.text = airTimePerformed.ToString();
		distancePassedText.text = distance.ToString();

        // For example, cash 1000, 15 coins and a beaten stage with a 200 prize store 1000 + 15 +
        // 200 = 1215. Without time left, 1015 is stored.
        if (rewardsCombinationArray[rewardIndex] == 1)
        {
            // dollarsEarned starts from the player's whole cash total plus coins and, for a beaten
            // stage, the prize.
            // The coin loop in LevelWinAnimations keeps adding to this running figure for display
            // only, because the total was already stored here.
            dollarsEarned = DataStorage.current.totalCash;
            dollarsEarned += coinsCollected;
            if (timer.timerValue > 0)
            {
                dollarsEarned += moneyRewardsArray[moneyPrizesCollected - 1];
            }
            DataStorage.current.totalCash = dollarsEarned;

            StartCoroutine(LevelWinAnimations(true, false, moneyRewardsArray[moneyPrizesCollected - 1], 0));
        }
        else if (rewardsCombinationArray[rewardIndex] == 2)
        {
            // On the gold path coins still go to cash, and gold rises only for a beaten stage.
            goldEarned = DataStorage.current.totalGold;
            if (timer.timerValue > 0)
            {
                goldEarned += goldRewardsArray[goldPrizesCollected - 1];
            }
            DataStorage.current.totalGold = goldEarned;
            DataStorage.current.totalCash += coinsCollected;

            // The prize amount is passed even for a lost stage; LevelWinAnimations counts it up
            // only when time is left.
            StartCoroutine(LevelWinAnimations(false, true, 0, goldRewardsArray[goldPrizesCollected - 1]));
        }
        else
        {
            DataStorage.current.totalCash += coinsCollected;
            if (timer.timerValue > 0)
            {
                // Category 4, and any value other than 1 to 3, goes to the 4WD list. The list is
                // chosen by vehicle number - 1 and gets the tier number added.
                if (partCategory == 1)
                {
                    DataStorage.current.listOfBonusParts[partVehicle - 1].engineParts.Add(partLevel);
                }
                else if (partCategory == 2)
                {
                    DataStorage.current.listOfBonusParts[partVehicle - 1].suspensionParts.Add(partLevel);
                }
                else if (partCategory == 3)
                {
                    DataStorage.current.listOfBonusParts[partVehicle - 1].tiresParts.Add(partLevel);
                }
                else
                {
                    DataStorage.current.listOfBonusParts[partVehicle - 1].fourWDParts.Add(partLevel);
                }
            }
            StartCoroutine(LevelWinAnimations(false, false, 0, 0));
        }
	}

    //Animates the data when showing level complete stats
    IEnumerator LevelWinAnimations(bool money, bool gold, int moneyPrize, int goldPrize)
    {
        // Counters for the display only; the payout in LevelWinStatistics has already been stored.
        float tempTimer = 0.0f;

        int tempCoins = 0;
        int tempDollars = 0;
        int tempGold = 0;

        yield return new WaitForSeconds(1);
        // iTween slides each result row's parent to its marker over one second, and the waits
        // between calls stagger the slides.
        iTween.MoveTo(timeLeftText.transform.parent.gameObject, timeLeftPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(dollarsEarnedText.transform.parent.gameObject, dollarsPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        
        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(goldEarnedText.transform.parent.gameObject, goldPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        // Splits the remaining time into 100 steps of one frame each. With 0 or less left the loop
        // below never runs, so a zero step cannot stall it.
        float timeStep = timer.timerValue / 100;
        // Rounded up, so a prize under 100 still counts up by at least 1 a frame.
        int dollarStep = Mathf.CeilToInt(moneyPrize / 100f);

        while (tempTimer < timer.timerValue)
        {
            tempTimer += timeStep;
            timeLeftText.text = tempTimer.ToString("n2");
            yield return new WaitForEndOfFrame();
        }

        // Replaces the stepped figure, which can overshoot, with the exact time, or "0:00" for a
        // lost stage.
        if (timer.timerValue > 0)
        {
            timeLeftText.text = timer.timerValue.ToString("n2");
        }
        else
        {
            timeLeftText.text = "0:00";
        }


        yield return new WaitForSeconds(1);

        if (timer.timerValue > 0)
        {
            // The reward animation and prize count run only for a beaten stage; a lost one shows
            // the upgrade reminder instead.
            rewardAnimator.SetBool("isActive", true);
            yield return new WaitForSeconds(1);
            if (money == true)
            {
                while (tempDollars < moneyPrize)
                {
                    SoundManager.instance.PlaySound(SoundManager.instance.CoinLoop);
                    tempDollars += dollarStep;
                    dollarsEarnedText.text = tempDollars.ToString();
                    yield return new WaitForEndOfFrame();
                }
                dollarsEarnedText.text = moneyPrize.ToString();
            }
            if (gold == true)
            {
                // Gold counts up by 1 a frame and stops exactly on goldPrize, so no final fix-up
                // is needed.
                while (tempGold < goldPrize)
                {
                    SoundManager.instance.PlaySound(SoundManager.instance.CoinLoop);
                    tempGold += 1;
                    goldEarnedText.text = tempGold.ToString();
                    yield return new WaitForEndOfFrame();
                }
            }
        }
        else
        {
            reminderText.text = "Upgrade vehicle to beat the timer!";
            reminderPanel.SetActive(true);
        }

        yield return new WaitForSeconds(1);

        iTween.MoveTo(coinsCollectedText.transform.parent.gameObject, coinsPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);
       
        // Counts coins one per frame; a count of 0 skips the loop and leaves both texts as they
        // were.
        while (tempCoins < coinsCollected)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.CoinPickUp);
            tempCoins += 1;
            coinsCollectedText.text = tempCoins.ToString();
            dollarsEarned += 1;
            dollarsEarnedText.text = dollarsEarned.ToString();
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(distancePassedText.transform.parent.gameObject, distancePosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(flipsPerformedText.transform.parent.gameObject, flipsPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(backFlipsPerformedText.transform.parent.gameObject, backFlipsPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);

        iTween.MoveTo(airTimesPerformedText.transform.parent.gameObject, airTimesPosition.position, 1f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(1);
        // Buttons appear only after the whole sequence, so the player cannot leave through them
        // before the final save.
        EnableButtons();
    }

    //Enables buttons at the end of animation
    void EnableButtons()
    {
        buttonHome.SetActive(true);
        headerPanel.SetActive(true);
        goldText.text = DataStorage.current.totalGold.ToString();
        moneyText.text = DataStorage.current.totalCash.ToString();
        // Next is offered only for a beaten stage and Restart only for a lost one, using the same
        // time-left test as the payout.
        if (timer.timerValue > 0)
        {
            buttonRestart.SetActive(false);
            buttonNext.SetActive(true);
        }
        else
        {
            buttonRestart.SetActive(true);
            buttonNext.SetActive(false);
        }
        // Saves the progress and balances changed in LevelWinStatistics; leaving the scene before
        // the animation ends skips this save.
        SaveLoadScript.Save();
    }

    void OnApplicationFocus(bool focus)
    {
        // Losing focus pauses the run, except on the win screen, where pausing would hide the
        // results.
        if (focus == false)
        {
            if (winPanel.activeSelf == false)
            {
                PauseGame();
            }
        }
    }
}
