/*
 * Scenario tests that play the game through the Play, Bonus and Drive helpers. Every test starts
 * from a new data folder and the main menu, then checks one outcome: the level timer with its
 * stars and cash, coins, restart and music in bonus levels, a bonus wheel unlock, loading-screen
 * hints, the air-time threshold, the engine sound after the train, fuel after restarts, and
 * vehicle records found by ID. Several end with Play.NoErrors.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FaultTests
{
    [Fact]
    public void TimerRunsAfterTapToPlayAndStarsFollowTimeLeft()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Play.Do("click LevelButton1", "wait 3", "click TapToPlay", "wait 1");
        // The timer text is parsed with the invariant culture, so its decimal point reads the same
        // on any machine. A value under 59.5 after one second shows that the timer has started
        // once TapToPlay is pressed.
        Assert.True(float.Parse(Play.Text("TimerText"), System.Globalization.CultureInfo.InvariantCulture) < 59.5f);

        // The 34 idle seconds come before the 14 seconds of gas. The level should then give one
        // star and leave 103 in total cash.
        Play.Do("wait 34", "hold GasButton 14", "wait 10");

        Assert.Equal(1, DataStorage.current.listOfLevels.Find(l => l.levelID == 1).starsCount);
        Assert.Equal(103, DataStorage.current.totalCash);
    }

    [Fact]
    public void CoinInBonusLevelIsCountedByTheBonusManager()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Bonus.Open(1, 1);
        Bonus.Drive();

        Assert.Equal("Bonus_Scene", SceneManager.GetActiveScene().name);
        // The coin count is read from BonusGameManager's own text, so it must show 3.
        Assert.Equal("3", BonusGameManager.instance.inGameCoinsText.text);
        Play.NoErrors();
    }

    [Fact]
    public void RestartOnBonusLevelReloadsTheBonusLevel()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Bonus.Open(1, 1);
        Play.Do("call BonusLevels.PlayBonusStage", "wait 3", "call BonusGameManager.RestartLevel", "wait 3");

        Assert.Equal("Bonus_Scene", SceneManager.GetActiveScene().name);
        // One bonus play and one restart should leave 6 fuels.
        Assert.Equal(6, DataStorage.current.availableFuels);
        Play.NoErrors();
    }

    [Fact]
    public void BonusLevelWithTheLastVehiclePlaysItsMusic()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Vehicles 1 to 12 get records and 120 wheels are unlocked, so the bonus can select
        // vehicle 12.
        for (int v = 1; v <= 12; v++) DataStorage.current.listOfVehicles.Add(new VehicleClass(v));
        for (int w = 1; w <= 120; w++) DataStorage.current.listOfWheels.Add(new WheelsClass(w) { isLocked = false });
        Bonus.Open(3, 4);
        Play.Do("call BonusLevels.PlayBonusStage", "wait 3");

        Assert.Equal(12, DataStorage.current.vehicleSelected);
        // Vehicle 12 should play GameBg[11], the clip at its number minus one.
        Assert.Equal(SoundManager.instance.GameBg[11], SoundManager.instance.GetComponent<AudioSource>().clip);
        Play.NoErrors();
    }

    [Fact]
    public void BonusWheelUnlockUnlocksTheRequiredWheel()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Bonus.Open(1, 5);

        Play.Do("click buttonUnlockWheel", "click YesButton");

        // Only the fifth wheel (index 4) is unlocked. The sixth stays locked, and the check mark's
        // first child turns on.
        Assert.False(DataStorage.current.listOfWheels[4].isLocked);
        Assert.True(DataStorage.current.listOfWheels[5].isLocked);
        Assert.True(BonusLevels.instance.checkMarkWheel.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void LoadingScreenStoresTheHintItShows()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Play.Do("click LevelButton1");
        string first = Play.Text("hintText");
        // Each loading screen should show the hint at the stored hintID. Going back to the menu
        // shows a second, different hint, and that ID is stored too.
        Assert.Equal(ReferencesScript.hintsList[DataStorage.current.hintID], first);
        Play.Do("wait 3", "call GameManager.SwitchToMenu");
        string second = Play.Text("hintText");

        Assert.NotEqual(first, second);
        Assert.Equal(ReferencesScript.hintsList[DataStorage.current.hintID], second);
    }

    [Fact]
    public void OnlyAJumpOverThreeTenthsOfASecondCountsAsAirTime()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Drive.Level(1);
        int airTimes = 0;
        string last = "";
        // A hit is counted only when the text changes to "AIR TIME: x 1". A message that stays on
        // screen for many frames therefore counts once.
        Action look = () =>
        {
            if (GameManager.instance.additionalText.text != last && GameManager.instance.additionalText.text == "AIR TIME: x 1") airTimes++;
            last = GameManager.instance.additionalText.text;
        };
        // The stand-in physics has no gravity: the vehicle is lifted off the ground and set back down.
        foreach (float seconds in new[] { 0.22f, 0.2f, 0.5f })
        {
            Drive.Vehicle.position += new Vector3(0, 3, 0);
            Drive.Hold("GasButton", seconds, look);
            Drive.Vehicle.position -= new Vector3(0, 3, 0);
            // The 1.2 seconds on the ground end each jump before the next one. Lifts of 0.22 and
            // 0.2 seconds keep the count at 0, and the 0.5-second lift raises it to 1.
            Drive.Hold("GasButton", 1.2f, look);
            Assert.Equal(seconds > 0.3f ? 1 : 0, airTimes);
        }
    }

    [Fact]
    public void TrainGivesTheEngineSoundBackWhenItLetsGo()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Drive.Level(4);
        bool heard = false;
        // The |= keeps heard true once any frame finds the vehicle with no parent, between x 46
        // and 78, with its AudioSource enabled.
        Drive.Hold("GasButton", 14, () => heard |= Drive.Vehicle.parent == null && Drive.Vehicle.position.x > 46 && Drive.Vehicle.position.x < 78
            && Drive.Vehicle.GetComponent<AudioSource>().enabled);
        Assert.True(heard);
    }

    [Fact]
    public void RestartsInsideALevelStartTheFuelTimer()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
        Drive.Level(1);
        DataStorage.current.availableFuels = 12;
        // Six restarts starting from 12 fuels should leave 6, which is one fuel per restart.
        for (int i = 0; i < 6; i++) Play.Do("call GameManager.Restart", "wait 3");

        Assert.Equal(6, DataStorage.current.availableFuels);
        Play.NoErrors();
    }

    [Fact]
    public void VehicleRecordsAreFoundByIdNotByTheOrderTheyWereChosen()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        // Index 1 and index 2 unlock vehicles 2 and 3 in the first world.
        DataStorage.current.listOfWorlds[0].lockedVehicles[1] = false;
        DataStorage.current.listOfWorlds[0].lockedVehicles[2] = false;
        Play.Do("call MainMenuScript.TogglePlayButton", "click WorldButton1", "wait 1", "click VehicleButton3",
            "call MainMenuScript.PanelsNavigation 5", "click ColorButton2", "click YesButton", "click ColorButton2");
        VehicleClass third = DataStorage.current.listOfVehicles.Find(v => v.vehicleID == 3);
        // Vehicle 3's record is looked up by vehicleID, so the color it bought is checked on the
        // right record.
        Assert.Equal(2, third.vehicleColor);

        Bonus.Open(1, 2);
        VehicleClass second = DataStorage.current.listOfVehicles.Find(v => v.vehicleID == 2);
        Assert.Equal(2, second.wheelsSelected);
        Assert.Equal(1, second.vehicleColor);
        // After the bonus sets up vehicle 2 with wheel 2 and color 1, vehicle 3 must still have
        // color 2.
        Assert.Equal(2, third.vehicleColor);
        Play.NoErrors();
    }
}
