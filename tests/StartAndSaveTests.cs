/*
 * Checks that player progress survives a save and load, that a save file whose root object is a
 * different type is rejected, and that a new player who wins level one gets stars, cash and fuel.
 * The menu then shows that cash and level two is unlocked.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class StartAndSaveTests
{
    [Fact]
    public void SaveThenLoadBringsBackProgress()
    {
        Play.NewDataFolder();
        DataStorage.current = new DataStorage();
        DataStorage.current.totalCash = 1234;
        DataStorage.current.listOfLevels.Add(new LevelClass(1) { starsCount = 2 });
        DataStorage.current.listOfRewards[0] = new RewardClass(RewardType.GoldD, 7, false);
        SaveLoadScript.Save();
        // Clearing the current data means the asserts below can only pass on what Load rebuilt
        // from the file.
        DataStorage.current = null;

        SaveLoadScript.Load();

        Assert.Equal(1234, DataStorage.current.totalCash);
        Assert.Equal(2, DataStorage.current.listOfLevels[0].starsCount);
        Assert.Equal(RewardType.GoldD, DataStorage.current.listOfRewards[0].rewardType);
        Assert.Equal(7, DataStorage.current.listOfRewards[0].rewardValue);
    }

    [Fact]
    public void SaveHoldingAnotherTypeIsRefused()
    {
        string folder = Play.NewDataFolder();
        // File.Create needs the folder to exist, and the file name is the one Load is expected to
        // read and refuse here.
        Directory.CreateDirectory(folder);
        using (FileStream file = File.Create(Path.Combine(folder, "savedGame.gd")))
            new BinaryFormatter().Serialize(file, new System.Collections.Hashtable { ["totalCash"] = 1 });

        Assert.Throws<SerializationException>(() => SaveLoadScript.Load());
    }

    [Fact]
    public void NewPlayerWinsLevelOneAndTheSaveKeepsIt()
    {
        Play.NewDataFolder();
        Play.Boot();
        Play.Do("wait 7");
        Assert.Equal(ReferencesScript.hintsList[0], Play.Text("hintText"));
        Play.Do("click StartButton", "wait 1");
        Assert.Equal("Main_Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Play.ToLevels();
        Play.WinLevel();

        Assert.Equal(9, DataStorage.current.availableFuels);
        Assert.Equal(3, DataStorage.current.listOfLevels.Find(l => l.levelID == 1).starsCount);
        Assert.Equal(303, DataStorage.current.totalCash);
        Play.NoErrors();

        // The values are read again after the menu loads, so they must outlast the scene change.
        Play.ToMenu();
        Assert.Equal("303", Play.Text("dollarsText"));
        Assert.False(DataStorage.current.listOfLevels.Find(l => l.levelID == 2).locked);
        Assert.Equal(3, DataStorage.current.listOfLevels.Find(l => l.levelID == 1).starsCount);
    }
}
