/*
 * Runs the menu-side jobs through the game host and checks their effect on the live save,
 * DataStorage.current, and on the menu's panels and texts. These jobs are panel navigation with
 * Escape, the idle reminder and quit, the world map and its zoom, vehicle unlocking and buying,
 * upgrades, colours and wheels, inventory parts, fuel, ads, rewards, bonus levels, settings,
 * links, notifications and the loading screen. Most tests start from a fresh data folder, boot to
 * the menu, then send host commands with Play.Do and read the printed output or live objects.
 * Time-based states are reached with the Restart helper: it edits the save, writes it, and boots
 * again on the same folder, so the game reloads as if that time had passed. Dispose fails any test
 * during which the engine logged an error.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu-side jobs, each run from the host as a user would.</summary>
public class MenuJobTests : IDisposable
{
    // No script may have thrown on the way.
    public void Dispose() => Play.NoErrors();

    /// <summary>
    /// Read on each use, since every reboot brings a new menu instance behind
    /// MainMenuScript.instance.
    /// </summary>
    static MainMenuScript Menu => MainMenuScript.instance;

    /// <summary>Changes the save as time passing would, then starts the host again on it.</summary>
    static void Restart(Action change)
    {
        // The change must come before Save, or the reboot would load the old values. ToMenu keeps
        // the current data folder because only NewDataFolder changes it, so the game reads back
        // exactly what was saved.
        change();
        SaveLoadScript.Save();
        Play.ToMenu();
    }

    [Fact]
    public void PanelsOpenAndBackClosesThemIdleRemindsAndExitQuits()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Each Escape should close only the innermost panel: settings back to the menu panel, then
        // the menu panel back to the main screen.
        Play.Do("call MainMenuScript.OnMenuButtonClicked", "call MainMenuScript.ToggleSettings");
        Assert.True(Menu.panelSettings.activeSelf);
        Play.Do("key Escape");
        Assert.True(Menu.panelMenu.activeSelf && !Menu.panelSettings.activeSelf);
        Play.Do("key Escape");
        Assert.True(Menu.panelMain.activeSelf && !Menu.panelMenu.activeSelf);
        Play.ToLevels();
        // The reminder panel is closed first so that Escape acts on the level select panel, going
        // back to upgrades; three more Escapes must reach the main screen.
        Play.Do("call MainMenuScript.CloseReminderPanel", "key Escape");
        Assert.True(Menu.panelUpgrades.activeSelf && !Menu.panelLevelSelect.activeSelf);
        Play.Do("key Escape", "key Escape", "key Escape");
        Assert.True(Menu.panelMain.activeSelf);

        // After 31 idle seconds on the main screen the reminder must open with the first reminder
        // text.
        Play.Do("wait 31");
        Assert.True(Menu.panelReminder.activeSelf);
        Assert.Equal(ReferencesScript.reminderText[0], Menu.reminderText.text);

        Play.Do("key Escape", "call MainMenuScript.OnYesButtonClicked");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void WorldMapChoosesUnlockedWorldRefusesLockedOneAndZooms()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Clicking world 2 and its lock must refuse with a message. No wheel list has been built
        // yet, so FirstOrDefault gives null.
        Play.Do("call MainMenuScript.TogglePlayButton", "click WorldButton2", "click WorldButton2Lock");
        Assert.Equal("Not available until you finish previous world!", Menu.reminderText.text);
        Assert.Null(DataStorage.current.listOfWheels.FirstOrDefault());

        // Choosing world 1 builds 40 wheels, of which only ids 1, 2 and 3 are unlocked, and opens
        // vehicle select.
        Play.Do("click WorldButton1", "wait 1");
        Assert.Equal(40, DataStorage.current.listOfWheels.Count);
        Assert.Equal(new[] { 1, 2, 3 }, DataStorage.current.listOfWheels.Where(w => !w.isLocked).Select(w => w.wheelID));
        Assert.True(Menu.panelVehicleSelect.activeSelf);

        // After a pinch of 1000 the map scale must be 0.5, and after a pinch of -1000 it must be
        // 0.2, both to three decimals.
        Play.Do("pinch 1000 0.5");
        Assert.Equal(0.5f, Play.Live<TouchZoom>().map.localScale.x, 3);
        Play.Do("pinch -1000 0.5");
        Assert.Equal(0.2f, Play.Live<TouchZoom>().map.localScale.x, 3);

        // A long flight takes at most four seconds, and no less than a short one.
        Restart(() => DataStorage.current.currentBalloonPosition = new BalloonPositionClass(-1200, 0));
        Play.Do("call MainMenuScript.TogglePlayButton", "click WorldButton1", "wait 1");
        Assert.False(Menu.panelVehicleSelect.activeSelf);
        Play.Do("wait 3.1");
        Assert.True(Menu.panelVehicleSelect.activeSelf);
    }

    [Fact]
    public void VehicleIsChosenClaimedWhenDueAndBoughtEarly()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.Do("call MainMenuScript.TogglePlayButton", "click WorldButton1", "wait 1");
        // On a fresh save, only the buy button for vehicle 2 may be visible among all unlock and
        // claim buttons.
        Assert.Equal(new[] { "BuyVehicle2" }, UnlockTimerScript.instance.unlockButtons.Concat(UnlockTimerScript.instance.claimButtons)
            .Where(b => b.activeInHierarchy).Select(b => b.name));
        Play.Do("click VehicleButton1");
        // Picking vehicle 1 must create its 10 levels and open the upgrades panel.
        Assert.Equal(10, DataStorage.current.listOfLevels.Count);
        Assert.True(Menu.panelUpgrades.activeSelf);

        // The vehicle timer is set one minute in the past so that the reboot finds the reward due.
        // Claiming clears lockedVehicles[1], vehicle 2's slot, and moves the next vehicle to 3.
        Restart(() => DataStorage.current.nextVehicleTimer = DateTime.Now.AddMinutes(-1));
        Assert.Equal("New Vehicle Available!", Menu.rewardDescription.text);
        Play.Do("click ClaimVehicleButton");
        Assert.False(DataStorage.current.listOfWorlds[0].lockedVehicles[1]);
        Assert.Equal(3, DataStorage.current.nextVehicleToUnlock);

        // Paying with dollars fails on a fresh save. With 30 gold, paying with gold leaves 5, so
        // the asserted price is 30 - 5 = 25, and slot 2, vehicle 3, becomes unlocked.
        Play.Do("wait 1", "click BuyVehicle3", "call MainMenuScript.BuyWithDollars", "click YesButton");
        Assert.Equal("Not enough money!", Menu.popUpText.text);
        DataStorage.current.totalGold = 30;
        Play.Do("click BackButton", "call MainMenuScript.BuyWithGold", "click YesButton");
        Assert.Equal(5, DataStorage.current.totalGold);
        Assert.False(DataStorage.current.listOfWorlds[0].lockedVehicles[2]);

        // Clearing world 1 with its vehicles claimed times world 2's vehicle 6, even before the map opens world 2.
        Restart(() =>
        {
            // Unlocks vehicle 4, points the next unlock at 4, and adds level 40 with one star,
            // which the game should take as world 1 cleared. After the reboot the next vehicle
            // must be 6.
            DataStorage.current.listOfWorlds[0].lockedVehicles[3] = false;
            DataStorage.current.nextVehicleToUnlock = 4;
            DataStorage.current.listOfLevels.Add(new LevelClass(40) { starsCount = 1 });
        });
        Assert.Equal(6, DataStorage.current.nextVehicleToUnlock);
        // With vehicle 6 then due, the reward shows its preview, and claiming it clears slot 1 of
        // world 2, lockedVehicles[1] in listOfWorlds[1].
        Restart(() => DataStorage.current.nextVehicleTimer = DateTime.Now.AddMinutes(-1));
        Assert.Equal("vehicle_6_preview", Menu.vehicleReward.GetComponent<Image>().sprite.name);
        Play.Do("click ClaimVehicleButton");
        Assert.False(DataStorage.current.listOfWorlds[1].lockedVehicles[1]);

        // After the last world is cleared no vehicle of a world the game lacks is timed.
        Restart(() =>
        {
            // Saves world 3 as unlocked with a fourth world entry, next vehicle 12 and level 120
            // starred. On reboot worldsUnlocked rises to 4 while the next vehicle stays 12.
            DataStorage.current.worldsUnlocked = 3;
            DataStorage.current.listOfWorlds.Add(new WorldClass(3) { lockedVehicles = new bool[4] });
            DataStorage.current.nextVehicleToUnlock = 12;
            DataStorage.current.listOfLevels.Add(new LevelClass(120) { starsCount = 1 });
        });
        Assert.Equal(4, DataStorage.current.worldsUnlocked);
        Assert.Equal(12, DataStorage.current.nextVehicleToUnlock);
    }

    [Fact]
    public void EachUpgradeTakesItsCostAndRaisesItsLevel()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // With 2500 cash, each of the four parts is upgraded once. 500 is left, so the four cost
        // 2000 together, and each part's next price reads 1000.
        DataStorage.current.totalCash = 2500;
        UpgradeCheckScript upgrades = UpgradeCheckScript.instance;
        Play.Do("call MainMenuScript.PanelsNavigation 3");
        for (int part = 1; part <= 4; part++) Play.Do("call MainMenuScript.OnUpgradeVehicleClicked " + part, "click YesButton");

        VehicleClass vehicle = DataStorage.current.listOfVehicles[0];
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { vehicle.engineUpgrade, vehicle.suspensionUpgrade, vehicle.tiresUpgrade, vehicle.fourWDUpgrade });
        Assert.Equal(500, DataStorage.current.totalCash);
        Assert.Equal("1/10", upgrades.upgradeLevelText.text);
        Assert.Equal("1000", upgrades.engineButtonText.text);
        Assert.Equal("1000", upgrades.fourWDButtonText.text);

        // With 500 left, a second engine upgrade must refuse and leave the engine at level 1.
        Play.Do("call MainMenuScript.OnUpgradeVehicleClicked 1", "click YesButton");
        Assert.Equal("Not enough money!", Menu.popUpText.text);
        Assert.Equal(1, vehicle.engineUpgrade);

        // The mark shows while the engine can be upgraded, though 4WD costs more than the cash.
        DataStorage.current.totalCash = 1000;
        // Cash is set to 1000 before the 4WD upgrade is tried and set to 1000 again after it, so
        // whatever that upgrade spent, the mark check sees 1000 cash.
        Play.Do("click BackButton", "call MainMenuScript.OnUpgradeVehicleClicked 4", "click YesButton");
        DataStorage.current.totalCash = 1000;
        Play.Do("call MainMenuScript.PanelsNavigation 6");
        Assert.True(upgrades.hasUpgradeMark.activeSelf);
    }

    [Fact]
    public void ColourAndWheelAreChosenOrUnlockedByVideo()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // Colour 2 is locked at first. The first click offers a video, Yes plays it, and the
        // printed output must record a rewarded ad; the second click then selects colour 2.
        Play.Do("call MainMenuScript.PanelsNavigation 5", "click ColorButton2");
        Assert.Equal("Do you want to watch Video to unlock this color?", Menu.popUpText.text);
        string ads = Play.Do("click YesButton", "click ColorButton2");
        Assert.Contains("ad shown: Unity Ads rewardedVideo", ads);
        Assert.Equal(2, DataStorage.current.listOfVehicles[0].vehicleColor);

        // Wheel 2 is selected at once, since ids 1 to 3 start unlocked. Wheel 5 needs the video
        // first and the same select-Yes-select sequence, after which listOfWheels[4], id 5, is
        // unlocked and chosen.
        Play.Do("call MainMenuScript.PanelsNavigation 6", "call MainMenuScript.PanelsNavigation 4", "call ChooseColorAndWheelsScript.SelectWheel 2");
        Assert.Equal(2, DataStorage.current.listOfVehicles[0].wheelsSelected);
        Play.Do("call ChooseColorAndWheelsScript.SelectWheel 5", "click YesButton", "call ChooseColorAndWheelsScript.SelectWheel 5");
        Assert.False(DataStorage.current.listOfWheels[4].isLocked);
        Assert.Equal(5, DataStorage.current.listOfVehicles[0].wheelsSelected);
    }

    [Fact]
    public void InventoryPartIsUsedWhenItsTierFitsOrSold()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // Puts a tier 1 engine part and a tier 3 tires part in the inventory before the panel
        // opens, so both show up in it.
        DataStorage.current.listOfBonusParts[0].engineParts.Add(1);
        DataStorage.current.listOfBonusParts[0].tiresParts.Add(3);
        Play.Do("call MainMenuScript.PanelsNavigation 3", "call MainMenuScript.PanelsNavigation 10", "wait 1",
            "call InventoryManager.OnEngineClicked false", "click UpgradePart(Clone)", "click UseButton", "wait 1");
        Assert.Equal(1, DataStorage.current.listOfVehicles[0].engineUpgrade);
        Assert.Empty(DataStorage.current.listOfBonusParts[0].engineParts);

        // The tier 3 tires part is refused because the tires are not yet tier 2; selling it
        // instead must leave 750 cash and an empty tires list.
        Play.Do("call InventoryManager.OnTiresClicked", "click tiresArray/UpgradePart(Clone)", "click UseButton");
        Assert.Equal("Upgrade Tires to tier 2 first", Play.Live<InventoryManager>().descriptionText.text);
        Play.Do("click PartBackButton", "click tiresArray/UpgradePart(Clone)", "click SellButton", "click SellYesButton");
        Assert.Equal(750, DataStorage.current.totalCash);
        Assert.Empty(DataStorage.current.listOfBonusParts[0].tiresParts);
    }

    [Fact]
    public void FuelRefillsWhenDueAndIsBoughtWithGoldOrVideoUpToTheCap()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Restart(() =>
        {
            // Eight fuels with the timer five minutes overdue and 20 gold. The reboot must add one
            // fuel, making 9, and restart the countdown just under five minutes, so the text
            // begins "04:5".
            DataStorage.current.availableFuels = 8;
            DataStorage.current.nextFuelTimer = DateTime.Now.AddMinutes(-5);
            DataStorage.current.totalGold = 20;
        });
        Assert.Equal(9, DataStorage.current.availableFuels);
        Assert.StartsWith("04:5", Play.Live<FuelManager>().fuelTimer.text);

        // The free fuel adds one, to 10, then offers a video for double; accepting it brings the
        // total to 12.
        Play.Do("call MainMenuScript.OnFreeFuelClicked", "click YesButton");
        Assert.Equal(10, DataStorage.current.availableFuels);
        Assert.Equal("Do you want to watch Video to get 2x fuel?", Menu.popUpText.text);
        Play.Do("click YesButton");
        Assert.Equal(12, DataStorage.current.availableFuels);
        // Buying with gold fills up to 20 and spends all 20 gold. After that, both gold and free
        // fuel must refuse at the cap.
        Play.Do("click NoButton", "call MainMenuScript.GetFuelWithGold", "click YesButton");
        Assert.Equal(20, DataStorage.current.availableFuels);
        Assert.Equal(0, DataStorage.current.totalGold);

        Play.Do("call MainMenuScript.GetFuelWithGold");
        Assert.Equal("You have reached maximum amount of fuels!", Menu.popUpText.text);
        Play.Do("click BackButton", "call MainMenuScript.OnFreeFuelClicked");
        Assert.Equal("You have reached maximum amount of fuels!", Menu.popUpText.text);
    }

    [Fact]
    public void InterstitialsShowOnStartAndAfterSixWins()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // Wins level 1 and sets the restart counter to 6 just before Next, which must show the
        // after-six-games interstitial, reset the counter to 0 and select level 2.
        string shown = Play.Do("click LevelButton1", "wait 3", "click TapToPlay", "hold GasButton 14", "wait 10");
        DataStorage.current.restartCounter = 6;
        shown += Play.Do("click NextButton");

        Assert.Contains("ad shown: AdMob interstitial after-six-games", shown);
        Assert.Equal(0, DataStorage.current.restartCounter);
        Assert.Equal(2, DataStorage.current.levelSelected);
        // A fresh boot must show the entrance interstitial. Printed is read because Boot clears
        // the printed buffer and ToMenu returns nothing.
        Play.NewDataFolder();
        Play.ToMenu();
        Assert.Contains("ad shown: AdMob interstitial entrance", Play.Printed);
    }

    [Fact]
    public void DailyAndHourlyRewardsCountDownThenPayWhenDue()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // On a fresh save the daily reward is not due, so the countdown starts at 23:59 and the
        // claim button stays hidden.
        Play.Do("call MainMenuScript.OnDailyRewardClicked");
        Assert.True(Menu.panelReward.activeSelf);
        Assert.StartsWith("23:59:", UnlockTimerScript.instance.dailyTimerText.text);
        Assert.False(UnlockTimerScript.instance.claimRewardButton.activeSelf);

        Restart(() =>
        {
            // Both timers are moved a minute into the past so that both rewards are due after the
            // reboot.
            DataStorage.current.nextDailyRewardTimer = DateTime.Now.AddMinutes(-1);
            DataStorage.current.nextTimeRewardTimer = DateTime.Now.AddMinutes(-1);
        });
        Play.Do("call MainMenuScript.OnDailyRewardClicked");
        Assert.Equal("1500", RewardsManager.instance.valueText.text);
        // Claiming the daily 1500 and then the hourly 500 gives 2000 cash, after which the daily
        // and hourly countdowns restart at 23:59 and 03:59.
        Play.Do("click ClaimRewardButton", "call MainMenuScript.CloseRewardPanel", "call MainMenuScript.OnHourlyRewardClicked");
        Assert.Equal("500", RewardsManager.instance.valueText.text);
        Play.Do("click ClaimRewardButton");

        Assert.Equal(2000, DataStorage.current.totalCash);
        Assert.StartsWith("23:59:", UnlockTimerScript.instance.dailyTimerText.text);
        Assert.StartsWith("03:59:", UnlockTimerScript.instance.hourlyTimerText.text);
    }

    [Fact]
    public void HourlyRewardDueAloneIsClaimedOnceThenItsClaimButtonHides()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Restart(() => DataStorage.current.nextTimeRewardTimer = DateTime.Now.AddHours(-1));
        Play.Do("call MainMenuScript.OnHourlyRewardClicked");
        Assert.Equal("500", RewardsManager.instance.valueText.text);
        // The claim is clicked twice, but the cash must show a single payment of 500 and the claim
        // button must end hidden.
        Play.Do("click ClaimRewardButton", "click ClaimRewardButton");

        Assert.Equal(500, DataStorage.current.totalCash);
        Assert.False(UnlockTimerScript.instance.claimRewardButton.activeSelf);
    }

    [Fact]
    public void ClearedWorldShowsItsBonusLevelWhichPaysItsStagePrize()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // Adds vehicles 2 to 4, unlocks level 40 and drives vehicle 4, so that winning it clears
        // world 1 and going home unlocks world 2 and shows the first bonus button.
        for (int v = 2; v <= 4; v++) DataStorage.current.listOfVehicles.Add(new VehicleClass(v));
        DataStorage.current.listOfLevels.Find(l => l.levelID == 40).locked = false;
        DataStorage.current.vehicleSelected = 4;
        Play.Do("call MainMenuScript.LevelSelect 40", "wait 3", "click TapToPlay", "hold GasButton 14", "wait 10", "click HomeButton", "wait 3");
        Assert.Equal(2, DataStorage.current.worldsUnlocked);
        Assert.True(Menu.bonusSelectButtons[0].activeSelf);

        // The four second wait lets the bonus panel open before the play button is checked as
        // interactable.
        Play.Do("call MainMenuScript.TogglePlayButton", "click BonusButton1", "wait 4");
        Assert.True(BonusLevels.instance.buttonPlay.GetComponent<Button>().interactable);
        int cash = DataStorage.current.totalCash;
        // Starting the bonus stage must load Bonus_Scene and leave 7 fuels, the number asserted
        // after these plays.
        Play.Do("click PlayBonusButton", "wait 3");
        Assert.Equal("Bonus_Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(7, DataStorage.current.availableFuels);
        Play.Do("click TapToPlay", "hold GasButton 14", "wait 20");

        // Clearing stage 1 moves the bonus to stage 2 and pays 1000 plus 3 coins over the cash
        // read just before.
        Assert.Equal(2, DataStorage.current.listOfBonusLevels[0].currentLevel);
        Assert.Equal(cash + 1000 + 3, DataStorage.current.totalCash);

        // A gold stage pays its gold and the coins.
        cash = DataStorage.current.totalCash;
        // Stage 2 repeats the same sequence from the Next button; it must pay 5 gold and only the
        // 3 coins in cash.
        Play.Do("click ButtonNext", "wait 3", "click BonusButton1", "wait 4", "click PlayBonusButton", "wait 3", "click TapToPlay", "hold GasButton 14", "wait 20");
        Assert.Equal(5, DataStorage.current.totalGold);
        Assert.Equal(cash + 3, DataStorage.current.totalCash);

        // A stage reached after its time ran out pays the coins alone and stays unbeaten.
        cash = DataStorage.current.totalCash;
        // Waiting 60 seconds after the tap lets the stage's time run out before driving. Only the
        // 3 coins are paid, the stage stays at 3, and the restart button shows.
        Play.Do("click ButtonNext", "wait 3", "click BonusButton1", "wait 4", "click PlayBonusButton", "wait 3", "click TapToPlay", "wait 60", "hold GasButton 14", "wait 20");
        Assert.Equal(3, DataStorage.current.listOfBonusLevels[0].currentLevel);
        Assert.Equal(cash + 3, DataStorage.current.totalCash);
        Assert.True(BonusGameManager.instance.buttonRestart.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void SoundAndMusicTogglesFlipSwapSpriteAndAreSaved()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Both toggles are switched off and their buttons must show the off sprites.
        Play.Do("call MainMenuScript.ToggleSound", "call MainMenuScript.ToggleMusic");
        Assert.False(DataStorage.current.isSoundOn);
        Assert.False(DataStorage.current.isMusicOn);
        Assert.Equal(SoundManager.instance.soundOff, GameObject.Find("SoundButton").GetComponent<Image>().sprite);
        Assert.Equal(SoundManager.instance.musicOff, GameObject.Find("MusicButton").GetComponent<Image>().sprite);

        // Loses and regains focus, then reboots on the same folder; both settings must still be
        // off.
        Play.Do("focus false", "focus true");
        Play.ToMenu();
        Assert.False(DataStorage.current.isSoundOn);
        Assert.False(DataStorage.current.isMusicOn);
    }

    [Fact]
    public void GraphicsLowerAndHigherChangeTheQualityLevel()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Lower must give "Low", and two Higher steps from there must give "High" at quality level
        // 3.
        Play.Do("call MainMenuScript.UpdateGraphics Lower");
        Assert.Equal("Low", Menu.graphicsSettingsText.text);
        Play.Do("call MainMenuScript.UpdateGraphics Higher", "call MainMenuScript.UpdateGraphics Higher");
        Assert.Equal("High", Menu.graphicsSettingsText.text);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void LinksOpenTheirAddressesAndShareGoesThroughAndroid()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // The host prints each opened address and each Android call. The test checks the four
        // expected links, and that sharing starts an activity through the Unity player.
        string printed = Play.Do("call RateMe.OnButton_Rate", "call RateMe.OnButton_MoreApps", "call RateMe.PrivacyPolicy",
            "call RateMe.CustomLinkLicence", "call RateMe.OnButton_Share");

        Assert.Contains("open url: https://play.google.com/store/apps/details?id=com.drivestudio.offroad", printed);
        Assert.Contains("open url: https://play.google.com/store/apps/developer?id=Drive+Studio", printed);
        Assert.Contains("open url: https://example.com/privacy", printed);
        Assert.Contains("open url: https://example.com/licences", printed);
        Assert.Contains("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity(", printed);
        Play.NoErrors();
    }

    [Fact]
    public void LosingFocusSchedulesRemindersAndReturningCancelsThem()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Nine fuels with five minutes left on the fuel timer, so losing focus must also schedule
        // the refuel notice.
        DataStorage.current.availableFuels = 9;
        DataStorage.current.nextFuelTimer = DateTime.Now.AddMinutes(5);
        string lost = Play.Do("focus false");
        string back = Play.Do("focus true");

        // Losing focus must schedule notifications 1 to 4, and regaining it must cancel each of
        // them.
        for (int id = 1; id <= 4; id++)
        {
            Assert.Contains("AlarmReceiver.setNotification(" + id + ", Offroad Drive,", lost);
            Assert.Contains("AlarmReceiver.CancelNotification(" + id + ")", back);
        }
        // The refuel notice uses the save's own id, and the trailing 5 lines up with the five
        // minutes left on the fuel timer.
        Assert.Contains("AlarmReceiver.setNotification(" + DataStorage.current.refuelNotificationID + ", Offroad Drive, Your energy has been fully recharged. Come on drive!, 5)", lost);
    }

    [Fact]
    public void LoadingScreenShowsAHintThenOpensTheScene()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        // A level button must switch to Loading_Scene at once, with a hint from hintsList, then
        // reach Game_Scene within two seconds.
        Play.Do("click LevelButton1");
        Assert.Equal("Loading_Scene", SceneManager.GetActiveScene().name);
        Assert.Contains(Play.Text("hintText"), ReferencesScript.hintsList);

        Play.Do("wait 2");
        Assert.Equal("Game_Scene", SceneManager.GetActiveScene().name);
    }
}
