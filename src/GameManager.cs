/*
 * Runs one level of the driving game. It starts play on the first tap and handles pause, quit and
 * back-key navigation. During the run it counts coins, flips, back flips and air time. At the
 * finish it grades the time left into zero to three stars, pays out cash, unlocks the next level
 * and plays an animated results sequence that ends with SaveLoadScript.Save. Progress lives in
 * DataStorage.current, which most paths read or write. Leaving through next, previous or restart
 * spends one fuel, and the popup built by ActivatePopUpPanel offers refuelling by rewarded video
 * or by gold. SetLocalVariables has to run before the level ends, because star grading and the
 * bonus bar read the values it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameManager : MonoBehaviour
{
    // Singleton instance
    public static GameManager instance;

    [Header("Text Items")]
    public TextMeshProUGUI inGameCoinsText;
    public TextMeshProUGUI additionalText;
    public TextMeshProUGUI goldText;
    public TextMeshProUGUI moneyText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI fuelNumberText;

    [Space]
    public TextMeshProUGUI timeLeftText;

    public TextMeshProUGUI coinsCollectedText;

    public TextMeshProUGUI distanceText;
    public TextMeshProUGUI flipsText;
    public TextMeshProUGUI backFlipsText;
    public TextMeshProUGUI airTimeText;
    public TextMeshProUGUI totalDollars;

    [Space]
    public TextMeshProUGUI star1Text;
    public TextMeshProUGUI star2Text;
    public TextMeshProUGUI star3Text;

    public TextMeshProUGUI reminderText;

    [Header("Animations")]

    //To hold all the positions of the stats object
    public Transform timeLeftPosition;
    public Transform coinsPosition;
    public Transform distancePosition;
    public Transform flipsPosition;
    public Transform backFlipsPosition;
    public Transform airTimePosition;
    public Transform dollarsPosition;

    [Header("Panels")]
    public GameObject startPanel;
    public GameObject headerPanel;
    public GameObject pausePanel;
    public GameObject playingPanel;
    public GameObject winPanel;
    public GameObject quitPanel;
    public GameObject messagePanel;

    public GameObject reminderPanel;

    [Header("LevelCleared")]
    public Slider timeBonusSlider;
    /// <summary>
    /// Base cash paid for each star; every level above the first adds 50 more per star in
    /// LevelWinStatistics and FillBar.
    /// </summary>
    public int initialStarValue;

    [Header("Panel Elements")]
    public GameObject previousButton;
    public GameObject nextButton;
    public GameObject homeButton;
    public GameObject restartButton;
    public GameObject pauseButton;
    public GameObject yesButton;
    public GameObject noButton;
    public GameObject watchVideoButton;
    public GameObject goldRefuelButton;
    public GameObject cancelButton;
    public GameObject fuelParent;

    // Stars that will be activated on winning
    [Space]
    public GameObject imgStar1;
    public GameObject imgStar2;
    public GameObject imgStar3;

    public float semaphoreValue;
    [Header("Timer")]
    public TimerScript timer;

    int vehicle;
    int starsCollected;
    int coinsCollected;
    int dollarsEarned;
    int flipsPerformed;
    int backFlipsPerformed;
    int airTimePerformed;
    int distance;
    int adsWatched;

    /// <summary>
    /// Guards ActivatePanel so the win panel and its results sequence run only once per scene load.
    /// </summary>
    bool isActivated;

    /// <summary>
    /// Records which refuel offer the yes button confirms; the offer methods set exactly one of the
    /// two flags through SetAction.
    /// </summary>
    bool fuelAd;
    bool fuelGold;

    /// <summary>
    /// Seconds subtracted from initialTimerValue to get the time-left thresholds, x for two stars
    /// and y for three. For three stars to need more time left than two, y has to be smaller than
    /// x.
    /// </summary>
    Vector2 winTimers;
    float initialTimerValue;

    /// <summary>
    /// Time scale carries over between scenes, so it is reset here; without this, a level loaded
    /// from a paused screen would start frozen. The pause button stays hidden until
    /// TapToPlayButton.
    /// </summary>
    private void Start()
    {       
        //To set the instance of the gamemanager
        instance = this;

        //Reset the time scale
        Time.timeScale = 1;

        pauseButton.SetActive(false);

        //Check if the player has entered the level for the first time
        LevelClass currentLevel = DataStorage.current.listOfLevels.Find(lvl => lvl.levelID == DataStorage.current.levelSelected);

        // Expects the selected level to exist in listOfLevels. Clearing the flag makes the welcome
        // show only on the first entry.
        if (currentLevel.firstVisit == true)
        {
            // Levels come in blocks of ten per vehicle, so the number shown is counted within the
            // vehicle: with vehicle 2 selected, level 13 is welcomed as level 3.
            reminderText.text = "Welcome to level " + (DataStorage.current.levelSelected - ((DataStorage.current.vehicleSelected - 1)*10)) + "!\nThe more seconds you have left, the more stars you get!";
            reminderPanel.SetActive(true);
            
            currentLevel.firstVisit = false;
        }

        SoundManager.instance.UpdateAudio();
        // GameBg is indexed by vehicle, so vehicle 1 uses entry 0.
        SoundManager.instance.PlayMusic(SoundManager.instance.GameBg[DataStorage.current.vehicleSelected - 1]);

        // LevelWinStatistics recomputes dollarsEarned from totalCash at the win, replacing this
        // starting value.
        dollarsEarned = DataStorage.current.totalCash;

        inGameCoinsText.text = coinsCollected.ToString();

    }

    /// <summary>
    /// Stores the star thresholds and the starting timer, then labels each star with the seconds
    /// left it needs. With a timer of 60 and win of (40, 20), two stars need 20+ seconds and three
    /// stars need 40+.
    /// </summary>
    public void SetLocalVariables(Vector2 win, float timerValue)
    {
        winTimers = win;
        initialTimerValue = timerValue;

        star1Text.text = "0+ SECONDS!";
        star2Text.text = (initialTimerValue - winTimers.x) + "+ SECONDS!";
        star3Text.text = (initialTimerValue - winTimers.y) + "+ SECONDS!";
    }

    public void CloseReminderPanel()
    {
        reminderPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //Game Back button input
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The checks run in priority order. An open quit dialog closes first, then an open
            // pause panel resumes, then a running level pauses, then the win screen returns to the
            // menu. An open message popup blocks the last three branches and is itself closed by
            // the final one.
            if (quitPanel.activeSelf)
            {
                DisableQuitPanel();
            }
            else if (pausePanel.activeSelf && !messagePanel.activeSelf)
            {
                Unpause();
            }
            else if (!startPanel.activeSelf && !winPanel.activeSelf && !messagePanel.activeSelf)
            {
                Pause();
            }
            else if (winPanel.activeSelf && !messagePanel.activeSelf)
            {
                SwitchToMenu();
            }
            else if (messagePanel.activeSelf)
            {
                // Passing all false hides the popup along with every button in it.
                ActivatePopUpPanel(false, false, false, false, false, false, false, 0, string.Empty);
            }
        }

        // The win screen is not paused, as on focus loss, so its results stay shown.
        if (Input.GetKeyDown(KeyCode.Menu) && !winPanel.activeSelf)
        {
            Pause();
        }
    }



    //Method called when tapped for playing the game
    public void TapToPlayButton()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // Controls, engine sound and the countdown start only here, so the level stays idle behind
        // the start panel until it is tapped.
        Player.instance.EnableControls();
        Player.instance.EnableEngineSound(true);

        startPanel.SetActive(false);
        pauseButton.SetActive(true);

        timer.StartTimer();
    }

    // Methods to navigate between levels

    //Method to go to next level
    public void NextLevel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // Spends one fuel before loading. With no fuel left it shows the refuel popup instead and
        // stays in this scene.
        if (DataStorage.current.availableFuels > 0)
        {
            FuelManager.instance.DecreaseFuels();

            // LevelWin raises restartCounter once per win. When the counter equals 6, an
            // interstitial is shown and the count starts over from zero.
            if (DataStorage.current.restartCounter == 6)
            {
                AdvertisementManager.instance.ShowInterstitialAfterSixGames();
                DataStorage.current.restartCounter = 0;
            }

            // Level IDs are consecutive, so the next level is one ID up. sceneToLoad records the
            // target before the loading scene opens.
            DataStorage.current.levelSelected = DataStorage.current.levelSelected + 1;
            DataStorage.current.sceneToLoad = ReferencesScript.GAME_SCENE;
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
        }
        else
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are out of fuel! Please refuel to continue to next level!");
        }
    }

    //Method to go previous level
    public void PreviousLevel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        if (DataStorage.current.availableFuels > 0)
        {
            FuelManager.instance.DecreaseFuels();

            if (DataStorage.current.restartCounter == 6)
            {
                AdvertisementManager.instance.ShowInterstitialAfterSixGames();
                DataStorage.current.restartCounter = 0;
            }

            // Works like NextLevel, but goes one ID down. EnableButtons hides the previous button
            // on the first level of each block of ten.
            DataStorage.current.levelSelected = DataStorage.current.levelSelected - 1;
            DataStorage.current.sceneToLoad = ReferencesScript.GAME_SCENE;
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
        }
        else
        {
             ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are out of fuel! Please refuel to continue to previous level!");
        }
    }

    //Method to restart level
    public void Restart()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        if (DataStorage.current.availableFuels > 0)
        {
            // Time scale is restored before loading, since Restart can be pressed from the paused
            // panel. A refused restart leaves the game paused.
            Time.timeScale = 1;
            FuelManager.instance.DecreaseFuels();

            if (DataStorage.current.restartCounter == 6)
            {
                AdvertisementManager.instance.ShowInterstitialAfterSixGames();
                DataStorage.current.restartCounter = 0;
            }

            DataStorage.current.sceneToLoad = ReferencesScript.GAME_SCENE;
            SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
        }
        else
        {
            // Restart can be pressed from the pause panel, where the header may be hidden, so the
            // header is turned on with fresh gold and cash totals before the refuel popup appears.
            if (!headerPanel.activeSelf)
            {
                headerPanel.SetActive(true);
                goldText.text = DataStorage.current.totalGold.ToString();
                moneyText.text = DataStorage.current.totalCash.ToString();
            }
            
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are out of fuel! Please refuel to restart current level!");
        }
    }

    //Method to activate the quit panel
    public void ActivateQuitPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        quitPanel.SetActive(true);
    }

    //Method to disable the quit panel
    public void DisableQuitPanel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        quitPanel.SetActive(false);
    }

    //Method to go back to Menu scene
    public void SwitchToMenu()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // Going to the menu costs no fuel, but it still counts toward the interstitial check.
        if (DataStorage.current.restartCounter == 6)
        {
            AdvertisementManager.instance.ShowInterstitialAfterSixGames();
            DataStorage.current.restartCounter = 0;
        }

        DataStorage.current.sceneToLoad = ReferencesScript.MAIN_SCENE;
        SceneManager.LoadScene(ReferencesScript.LOADING_SCENE);
    }

    //Method to Pause the game
    public void Pause()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        Player.instance.EnableEngineSound(false);

        // A time scale of zero halts physics, Invoke timers and WaitForSeconds waits until Unpause
        // or a scene load sets it back to one.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        playingPanel.SetActive(false);
        winPanel.SetActive(false);

        SoundManager.instance.UpdateButtons();
    }

    // Method to Unpause the game
    public void Unpause()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        Player.instance.EnableEngineSound(true);

        // Also hides the win panel, so resuming always returns to the in-play view.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        playingPanel.SetActive(true);
        winPanel.SetActive(false);
    }

    //Method to toggle the sound
    public void ToggleSound()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnSoundButtonClicked();
    }

    //Method to toggle music
    public void ToggleMusic()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        SoundManager.instance.OnMusicButtonClicked();
    }

    //To activate the fuel panel
    public void OnFuelClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // With three or one fuel left the popup uses the warning wording; any other count gets the
        // plain refuel title. Both versions offer video, gold and cancel.
        if (DataStorage.current.availableFuels == 3 ||DataStorage.current.availableFuels == 1)
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are running out of fuel!");
        }
        else
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "Refuel");
        }
    }

    //To activate the corresponding panels in the fuel panel
    public void ActivatePopUpPanel(bool panel, bool watch, bool gold, bool yes, bool no, bool back, bool fuel, int fuelNo, string description)
    {
        // Each flag shows or hides one element, fuelNo is drawn beside the fuel icon (for example
        // "x1"), and description is the message. A call replaces the whole popup state, which is
        // why every call passes all nine values.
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

    //When watch button is clicked
    public void OnWatchButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // Below 20 fuels, the video offer is armed through SetAction and the popup becomes a
        // yes/no confirm showing x1. At 20 or more, only a notice with cancel is shown.
        if (DataStorage.current.availableFuels < 20)
        {
            SetAction(true, false);
            ActivatePopUpPanel(true, false, false, true, true, false, true, 1, "Do you want to watch video and earn");
        }
        else
        {
            ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "You have reached maximum amount of fuels!");
        }
    }

    // When gold button is clicked
    public void OnGoldButtonClicked()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        if (DataStorage.current.availableFuels < 20)
        {
            // Same flow as the video offer, arming the gold path; the confirm shows x10.
            SetAction(false, true);
            ActivatePopUpPanel(true, false, false, true, true, false, true, 10, "Do you want to spent 20 gold for");
        }
        else
        {
            ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "You have reached maximum amount of fuels!");
        }
    }

    // When yes button is clicked
    public void OnYesButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // The video path leaves the popup unchanged here.
        if (fuelAd)
        {
            AdvertisementManager.instance.ShowRefuelRewardedVideo();
        }
        else if (fuelGold)
        {
            // Gold is checked before BuyFuelWithGold. On success the popup closes; otherwise a
            // notice replaces the confirm.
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

    //Method to check if he has watched the video ad
    public void Reward()
    {
        // The first video watched in this scene gives one fuel and each later one gives two,
        // because adsWatched lives on this instance and starts at zero with each scene load.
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
        // After the increment, adsWatched is always at least one, so another video is offered
        // whenever fuel is below 19, with x2 shown as the reward; otherwise the popup closes.
        if (adsWatched > 0 && DataStorage.current.availableFuels < 19)
        {
            ActivatePopUpPanel(true, false, false, true, true, false, true, 2, "Do you want to watch another video and get");
        }
        else
        {
            ActivatePopUpPanel(false, false, false, false, false, false, false, 0, string.Empty);
        }
    }

    //If the ad is not available this method will be called
    public void NoAdsMethod()
    {
        ActivatePopUpPanel(true, false, false, false, false, true, false, 0, "Video unavailable at the moment. Please try again later!");
    }

    //Method for when no button is clicked from the panel
    public void OnNoButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);

        // Declining a confirm returns to the refuel choice, using the same wording rules as
        // OnFuelClicked.
        if (DataStorage.current.availableFuels == 3 || DataStorage.current.availableFuels == 1)
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are running out of fuel!");
        }
        else
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "Refuel");
        }
    }

    // Method for when no button is clicked from the fuel panel
    public void OnBackButtonClickedFuel()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.ClickSound);
        // Only hides the popup; its button states stay as they were until the next
        // ActivatePopUpPanel call resets them.
        messagePanel.SetActive(false);
    }

    //Method to set the action
    void SetAction(bool ad, bool gold)
    {
        // OnYesButtonClickedFuel checks the video flag first, then the gold flag.
        fuelAd = ad;
        fuelGold = gold;
    }

    //Start of performance methods

    //Method that will be called whenever a coin is collected by the player
    public void CollectCoin()      {

        SoundManager.instance.PlaySound(SoundManager.instance.CoinPickUp);
        // At the win this count is added to totalCash one to one, on top of the star bonus.
        coinsCollected++;
        inGameCoinsText.text = coinsCollected.ToString();
    }

    //Method for when the player performs a flip
    public void FlipsPerformed()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);
        
        additionalText.text = "FLIP: x 1";
        // Each flip shows a one-second notice. The count feeds the results screen and the
        // front-flip achievement at the win.
        StartCoroutine(DisableText());

        flipsPerformed++;
    }

    //Method for when player performs a backflip
    public void BackFlipsPerformed()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);
        
        additionalText.text = "BACK FLIP: x 1";
        StartCoroutine(DisableText());

        backFlipsPerformed++;
    }

    //Method for the player to earn a air time reward
    public void AirTimePerformed()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.NotificationSound);

        additionalText.text = "AIR TIME: x 1";
        StartCoroutine(DisableText());

        airTimePerformed++;
    }

    //Method to display and hide the text
    IEnumerator DisableText()
    {
        // Each call starts its own one-second wait, so when notices overlap, the first wait to end
        // clears whatever text is showing at that moment. The wait runs in scaled time, so it
        // stops while the game is paused.
        yield return new WaitForSeconds(1);

        additionalText.text = string.Empty;
    }

    //Method to update the text
    public void UpdateText(string text)
    {
        // Lets other scripts show a message in the same slot, cleared after one second in the same
        // way.
        additionalText.text = text;
        StartCoroutine(DisableText());
    }
    //End of performance methods

    //Start of end of level

    // Method for accessing the end of the level
    public void LevelWin(int distancePassed)
    {
        // Stopping the timer freezes timerValue as the time left used for grading. ActivatePanel
        // is invoked by name one second later, so renaming it would break the win. The counter and
        // achievements update immediately, outside the isActivated guard.
        timer.StopTimer();
        distance = distancePassed;
        pausePanel.SetActive(false);
        playingPanel.SetActive(false);
        Invoke("ActivatePanel", 1);

        DataStorage.current.restartCounter++;

        AchievementControll.instance.UpdateLevelsCompletedAchievement(1);
        AchievementControll.instance.UpdatePerformancesAchievement(flipsPerformed, InGamePerformancesAchievement.InGamePerformancesType.frontFlips);
        AchievementControll.instance.UpdatePerformancesAchievement(backFlipsPerformed, InGamePerformancesAchievement.InGamePerformancesType.backFlips);
        AchievementControll.instance.UpdatePerformancesAchievement(airTimePerformed, InGamePerformancesAchievement.InGamePerformancesType.airTime);
    }

    public void ActivatePanel()
    {
        if (!isActivated)
        {
            isActivated = true;

            // Controls and engine sound are cut only here, so they stay on through the one-second
            // delay after LevelWin.
            Player.instance.DisableControls();
            Player.instance.EnableEngineSound(false);

            SoundManager.instance.PauseMusic();
            SoundManager.instance.PlaySound(SoundManager.instance.LevelWin);

            winPanel.SetActive(true);

            LevelWinStatistics();
        }
    }


    // Method for the transition to run when leveel is cleared in correcet order
    public void LevelWinStatistics()
    {
        // The slider range ends at the three-star threshold, so a full bar means three stars.
        // FillBar starts now, but its first wait lets the grading below finish before it reads
        // starsCollected.
        timeBonusSlider.maxValue = initialTimerValue - winTimers.y;
        timeBonusSlider.value = 0;

        StartCoroutine(FillBar());

        // Grades by time left. With a timer of 60 and win of (40, 20): 45 seconds left gives 3
        // stars, 30 gives 2, 10 gives 1 and 0 gives none.
        if (timer.timerValue >= initialTimerValue - winTimers.y)
        {
            starsCollected = 3;
        }
        else if (timer.timerValue >= initialTimerValue - winTimers.x && timer.timerValue < initialTimerValue - winTimers.y)
        {
            starsCollected = 2;
        }
        else if (timer.timerValue > 0 && timer.timerValue < initialTimerValue - winTimers.x)
        {
            starsCollected = 1;
        }
        else if (timer.timerValue == 0)
        {
            starsCollected = 0;
        }


        LevelClass currentLevel = DataStorage.current.listOfLevels.Find(lvl => lvl.levelID == DataStorage.current.levelSelected);
        LevelClass nextLevel = DataStorage.current.listOfLevels.Find(lvl => lvl.levelID == DataStorage.current.levelSelected + 1);

        // The next level unlocks only when this run earned at least one star on an unlocked level.
        // nextLevel is null past the last ID. levelsCompleted rises on every such win, replays
        // included.
        if (starsCollected > 0 && currentLevel.locked == false)
        {

            if (nextLevel != null)
            {
                nextLevel.locked = false;
            }
            DataStorage.current.levelsCompleted++;
        }

        // Star bonus = stars × (initialStarValue + 50 × (level − 1)). With a base of 100, level 3
        // and 2 stars, that is 2 × 200 = 400, and totalCash then gains 400 plus the coins
        // collected.
        dollarsEarned = (starsCollected * (initialStarValue + ((DataStorage.current.levelSelected - 1) * 50)));
        dollarsEarned += DataStorage.current.totalCash;
        dollarsEarned += coinsCollected;
        DataStorage.current.totalCash = dollarsEarned;

        // Only the collected coins are reported to this achievement, not the star bonus.
        AchievementControll.instance.UpdateMoneyRelatedAchievement(coinsCollected, MoneyAchievement.MoneyAchievementType.dollarsCollected);


        //Update the stars to achievement
        int alreadyCollectedStars = currentLevel.starsCount;

        // Only an improvement is stored, and the difference is reported for the world: with 1 star
        // stored and 3 now, 2 stars are reported. A worse run leaves the record unchanged.
        if (alreadyCollectedStars < starsCollected)
        {
            currentLevel.starsCount = starsCollected;
            AchievementControll.instance.UpdateStarsCollectedForSpeficicWorld(starsCollected - alreadyCollectedStars, DataStorage.current.worldSelected);
        }
    }

    //Method to animate the filling of the bar
    IEnumerator FillBar()
    {
        // Plays the results in scaled time. Every half second a stat row slides in. Time left and
        // bonus cash then count up together, followed by coins one per frame, then distance,
        // flips, back flips and air time, and finally the buttons. The counting only changes text;
        // the cash and stars were already applied by LevelWinStatistics.
        int tempDollars = 0;
        int tempCoins = 0;

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(timeLeftText.transform.parent.gameObject, timeLeftPosition.position, 1);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(totalDollars.transform.parent.gameObject, dollarsPosition.position, 1);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);

        // Each frame the slider climbs a hundredth of the time left and the cash label a hundredth
        // of the bonus, so both finish in about a hundred frames; with a 400 bonus each step adds
        // 4. With zero time left the step is zero and the loop never starts, because a value of 0
        // is not below 0.
        float timeStep = timer.timerValue / 100;
        int dollarStep = Mathf.RoundToInt(starsCollected * (initialStarValue + ((DataStorage.current.levelSelected - 1) * 50))/100);

        while (timeBonusSlider.value < timer.timerValue && timeBonusSlider.value < timeBonusSlider.maxValue)
        {
            timeBonusSlider.value += timeStep;

            // The first star lights on any step; stars two and three light as the bar passes their
            // thresholds.
            imgStar1.SetActive(true);

            if (timeBonusSlider.value >= initialTimerValue - winTimers.x)
            {
                imgStar2.SetActive(true);
            }

            if (timeBonusSlider.value >= initialTimerValue - winTimers.y)
            {
                imgStar3.SetActive(true);
            }

            timeLeftText.text = timeBonusSlider.value.ToString("n2");

            if (tempDollars < starsCollected * (initialStarValue + ((DataStorage.current.levelSelected - 1) * 50)))
            {
                SoundManager.instance.PlaySound(SoundManager.instance.CoinLoop);
                tempDollars += dollarStep;
                totalDollars.text = tempDollars.ToString();
            }

            yield return new WaitForEndOfFrame();
        }

        // The label shows "0:00" when no time was left.
        if (timer.timerValue > 0)
        {
            timeLeftText.text = timer.timerValue.ToString("n2");
        }
        else
        {
            timeLeftText.text = "0:00";
        }

        //If the player do not get any stars
        if (starsCollected == 0 && !DataStorage.current.disablePopUps)
        {
            reminderText.text = "Upgrade vehicle to make quick progress!";
            reminderPanel.SetActive(true);
        }

        // Sets the cash label to the exact bonus, since the rounded steps need not sum to it. The
        // coin count then adds one per coin, so the final figure is the bonus plus coins, which is
        // the amount added to totalCash.
        totalDollars.text = (starsCollected * (initialStarValue + ((DataStorage.current.levelSelected - 1) * 50))).ToString();
        tempDollars = starsCollected * (initialStarValue + ((DataStorage.current.levelSelected - 1) * 50));

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(coinsCollectedText.transform.parent.gameObject, coinsPosition.position, 1);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);

        yield return new WaitForSeconds(0.5f);

        while (tempCoins < coinsCollected)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.CoinLoop);
            tempCoins++;
            tempDollars++;
            coinsCollectedText.text = tempCoins.ToString();
            totalDollars.text = tempDollars.ToString();

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);
        // The later rows slide in over half a second each instead of one second.
        iTween.MoveTo(distanceText.transform.parent.gameObject, distancePosition.position, 0.5f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        distanceText.text = distance.ToString() + "m";

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(flipsText.transform.parent.gameObject, flipsPosition.position, 0.5f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        flipsText.text = "x " + flipsPerformed.ToString();

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(backFlipsText.transform.parent.gameObject, backFlipsPosition.position, 0.5f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        backFlipsText.text = "x " + backFlipsPerformed.ToString();

        yield return new WaitForSeconds(0.5f);
        iTween.MoveTo(airTimeText.transform.parent.gameObject, airTimePosition.position, 0.5f);
        SoundManager.instance.PlaySound(SoundManager.instance.SwooshSound);
        airTimeText.text = "x " + airTimePerformed.ToString();

        // The buttons appear only after a two-second pause, so the results can be read first.
        yield return new WaitForSeconds(2);
        EnableButtons();
    }

    //Method to enable all the buttons once all the stats is delyed
    void EnableButtons()
    {
        // The header shows totals that LevelWinStatistics has already updated.
        headerPanel.SetActive(true);
        goldText.text = DataStorage.current.totalGold.ToString();
        moneyText.text = DataStorage.current.totalCash.ToString();
        restartButton.SetActive(true);
        homeButton.SetActive(true);

        //Disable or enable the buttons
        if (DataStorage.current.levelSelected % 10 == 0)
        {
            nextButton.SetActive(false);
            previousButton.SetActive(true);

            if (starsCollected > 0)
            {
                VehicleClass currentVehicle = DataStorage.current.listOfVehicles.Find(veh => veh.vehicleID == DataStorage.current.vehicleSelected);

                if (currentVehicle.allLevelsCleared == false)
                {
                    currentVehicle.allLevelsCleared = true;
                    reminderText.text = "All levels cleared. Well done!";
                    reminderPanel.SetActive(true);
                }

                //To check whether player has cleared the world
                if (DataStorage.current.levelSelected % 40 == 0)
                {
                    WorldClass currentWorld = DataStorage.current.listOfWorlds.Find(w => w.worldID == DataStorage.current.worldSelected);

                    if (currentWorld.worldCleared == false)
                    {
                        currentWorld.worldCleared = true;
                        reminderText.text = currentWorld.worldName + " completed! Congratulations!";
                        reminderPanel.SetActive(true);
                    }
                }
            }
        }
        else if (DataStorage.current.levelSelected % 10 == 1)
        {
            previousButton.SetActive(false);

            if (starsCollected > 0)
            {
                nextButton.SetActive(true);
            }
        }
        else
        {
            if (starsCollected > 0)
            {
                nextButton.SetActive(true);
            }
            else
            {
                nextButton.SetActive(false);
            }

            previousButton.SetActive(true);
        }

        // Warns at three or one fuel left, matching the wording thresholds used in OnFuelClicked.
        if (DataStorage.current.availableFuels == 3 || DataStorage.current.availableFuels == 1)
        {
            ActivatePopUpPanel(true, true, true, false, false, true, false, 0, "You are running out of fuel! Do you want to refuel?");
        }

        // Saves once the grading, unlocks, cash and cleared flags have all been set.
        SaveLoadScript.Save();
    }

    private void OnApplicationFocus(bool focus)
    {
        // Losing focus pauses the level, except on the win screen, whose results stay running.
        if (!focus && !winPanel.activeSelf)
        {
            Pause();
        }
    }
    //End of end of level


}
