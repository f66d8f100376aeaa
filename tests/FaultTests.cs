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
        Assert.True(float.Parse(Play.Text("TimerText"), System.Globalization.CultureInfo.InvariantCulture) < 59.5f);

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
        Assert.Equal(6, DataStorage.current.availableFuels);
        Play.NoErrors();
    }

    [Fact]
    public void BonusLevelWithTheLastVehiclePlaysItsMusic()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        for (int v = 1; v <= 12; v++) DataStorage.current.listOfVehicles.Add(new VehicleClass(v));
        for (int w = 1; w <= 120; w++) DataStorage.current.listOfWheels.Add(new WheelsClass(w) { isLocked = false });
        Bonus.Open(3, 4);
        Play.Do("call BonusLevels.PlayBonusStage", "wait 3");

        Assert.Equal(12, DataStorage.current.vehicleSelected);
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
        Assert.Equal(ReferencesScript.hintsList[DataStorage.current.hintID], first);
        Play.Do("wait 3", "call GameManager.SwitchToMenu");
        string second = Play.Text("hintText");

        Assert.NotEqual(first, second);
        Assert.Equal(ReferencesScript.hintsList[DataStorage.current.hintID], second);
    }
}
