using System;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the host, as a user at the command line would, on a data folder of its
/// own, and keeps what the engine printed.
/// </summary>
static class Play
{
    static StringWriter printed = new StringWriter();

    public static string NewDataFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
        return path;
    }

    /// <summary>Starts the host on the current data folder and goes past the splash to the menu.</summary>
    public static void ToMenu()
    {
        Boot();
        Do("wait 7", "click StartButton", "wait 1");
    }

    public static void Boot()
    {
        printed = new StringWriter();
        Engine.output = printed;
        GameHost.Boot();
    }

    /// <summary>Carries out the commands and returns what they printed.</summary>
    public static string Do(params string[] lines)
    {
        int from = printed.ToString().Length;
        foreach (string line in lines) GameHost.Execute(line);
        return printed.ToString().Substring(from);
    }

    public static string Printed => printed.ToString();

    public static T Live<T>() where T : Component => (T)GameHost.Live(typeof(T));

    public static string Text(string objectName) => GameObject.Find(objectName)?.GetComponent<TMPro.TextMeshProUGUI>()?.text;

    /// <summary>From the menu into world 1 and the vehicle in slot 1, on its level panel.</summary>
    public static void ToLevels(int vehicleSlot = 1) =>
        Do("call MainMenuScript.TogglePlayButton", "click WorldButton1", "wait 1", "click VehicleButton" + vehicleSlot, "call MainMenuScript.PanelsNavigation 8");

    /// <summary>Selects a level, taps to play and holds the gas until the win screen is done.</summary>
    public static void WinLevel(int button = 1)
    {
        Do("click LevelButton" + button, "wait 3", "click TapToPlay", "hold GasButton 14", "wait 10");
    }

    public static void NoErrors() => Xunit.Assert.Empty(Engine.errors.Select(e => e.ToString()));
}

static class Bonus
{
    /// <summary>Gives the bonus level of a world at a stage, as clearing the world does, and opens it from the map.</summary>
    public static void Open(int world, int stage)
    {
        DataStorage.current.listOfBonusLevels.Add(new BonusLevelClass(world) { currentLevel = stage });
        Play.Do("call BonusLevels.OnBonusButtonClicked " + world, "wait 4");
    }

    /// <summary>Plays the open bonus stage: two fuel, the loading screen, then the drive to the flag.</summary>
    public static void Drive() => Play.Do("call BonusLevels.PlayBonusStage", "wait 3", "click TapToPlay", "hold GasButton 14");
}

static class Drive
{
    /// <summary>Holds an on-screen button like the host's hold command, looking at the game after each frame.</summary>
    public static void Hold(string button, float seconds, Action look)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(GameObject.Find(button).transform.position);
        Engine.touches.Add(new Touch { position = screen, phase = TouchPhase.Stationary });
        for (int i = 0; i < seconds / Engine.FrameTime; i++)
        {
            Engine.Frame();
            look();
        }
        Engine.touches.Clear();
        Engine.Frame();
    }

    /// <summary>Opens an unlocked level of vehicle 1 from its level panel and taps to play.</summary>
    public static void Level(int level)
    {
        DataStorage.current.listOfLevels.Find(l => l.levelID == level).locked = false;
        Play.Do("call MainMenuScript.LevelSelect " + level, "wait 3", "click TapToPlay");
    }

    public static Transform Vehicle => Player.instance.transform;
}
