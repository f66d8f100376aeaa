/*
 * Drives whole levels through the game host to check what happens inside a level: stunt messages,
 * coins, the finish flag, the countdown, speed boosts and water, pause and scene navigation, fuel
 * refusal, focus loss, props that react to the vehicle, camera following, layer scrolling and menu
 * animations. Each test boots a fresh data folder, walks the menu to a level, then presses
 * on-screen buttons frame by frame through Drive.Hold or sends host commands through Play.Do. Game
 * state is read straight from live singletons such as GameManager.instance, Player.instance and
 * DataStorage.current. After every test, Dispose fails it if any engine error was recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The jobs inside a level, each run from the host as a user would.</summary>
public class InLevelJobTests : IDisposable
{
    // No script may have thrown on the way.
    public void Dispose() => Play.NoErrors();

    /// <summary>
    /// Read on each use, because restarts and scene loads can put a different manager behind
    /// GameManager.instance.
    /// </summary>
    static GameManager Game => GameManager.instance;

    /// <summary>
    /// Gives each test its own empty save through a new data folder, boots past the splash to the
    /// menu, then opens world 1 with vehicle slot 1 on the level panel.
    /// </summary>
    static void Menu()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        Play.ToLevels();
    }

    [Fact]
    public void StuntsZonesCoinsAndTheCountdown()
    {
        Menu();
        Drive.Level(1);
        // Messages flash briefly, so the text is sampled after every frame and kept as a set of
        // distinct strings; the flip and air-time checks then ask only whether a string ever
        // appeared.
        HashSet<string> messages = new HashSet<string>();
        Action look = () => messages.Add(Game.additionalText.text);
        Drive.Hold("GasButton", 3, look);
        Drive.Hold("BrakeButton", 8, look);
        Assert.Equal("3", Game.inGameCoinsText.text);
        // TriggerCount is called on the coin animator's "isPickedUp" trigger, and two pickups are
        // expected here while the coin counter reads 3.
        Assert.Equal(2, GameObject.Find("Coin").GetComponent<Animator>().TriggerCount("isPickedUp"));
        Drive.Hold("GasButton", 3, look);
        Drive.Hold("TiltForwardButton", 0.9f, look);
        Drive.Hold("GasButton", 3, look);
        Drive.Hold("TiltBackButton", 0.9f, look);
        Drive.Hold("GasButton", 3, look);
        Assert.Contains("FLIP: x 1", messages);
        Assert.Contains("BACK FLIP: x 1", messages);
        // Front flips in a row leave no back flip behind.
        Play.Do("call GameManager.Restart", "wait 3", "click TapToPlay");
        messages.Clear();
        Drive.Hold("GasButton", 3, look);
        for (int i = 0; i < 4; i++)
        {
            Drive.Hold("TiltForwardButton", 0.9f, look);
            Drive.Hold("GasButton", 1, look);
        }
        Assert.Contains("FLIP: x 1", messages);
        Assert.DoesNotContain("BACK FLIP: x 1", messages);
        // A frame that carries the vehicle past the flag from 99 hundredths still wins.
        float flag = GameObject.Find("Flag").transform.position.x;
        // The vehicle is first parked one unit short of the flag and a frame runs, so the game
        // registers that spot before the jump past the flag, which then happens within a single
        // later update.
        Drive.Vehicle.position = new Vector3(flag - 1, Drive.Vehicle.position.y, 0);
        Engine.Frame();
        Drive.Vehicle.position = new Vector3(flag + 0.6f, Drive.Vehicle.position.y, 0);
        Play.Do("wait 2");
        Assert.True(Game.winPanel.activeSelf);

        // From the tap, 50.2 seconds in should show the warning, and 10 more (60.2 in all) should
        // show the time-up text with the timer at 0:00.
        Play.Do("call GameManager.Restart", "wait 3", "click TapToPlay", "wait 50.2");
        Assert.Equal("Hurry up!", Game.additionalText.text);
        Play.Do("wait 10");
        Assert.Equal("Time is up!", Game.additionalText.text);
        Assert.Equal("0:00", Play.Text("TimerText"));

        Play.Do("call GameManager.SwitchToMenu", "wait 3");
        Drive.Level(2);
        // The component is fetched once. Unity objects compare equal to null once destroyed, so
        // the guard in the callback stops reads after the vehicle is gone.
        SimpleControlVehicle vehicle = Player.instance.GetComponent<SimpleControlVehicle>();
        float topSpeed = 0, inWater = 100;
        Drive.Hold("GasButton", 25, () =>
        {
            look();
            if (vehicle == null) return;
            topSpeed = Mathf.Max(topSpeed, vehicle.maxSpeed);
            if (vehicle.transform.position.x > 47 && vehicle.transform.position.x < 53) inWater = Mathf.Min(inWater, vehicle.maxSpeed);
        });
        Assert.Equal(15, topSpeed, 3);
        Assert.True(inWater <= 7.5f);
        Assert.Contains("AIR TIME: x 1", messages);
        Assert.Equal(10, vehicle.maxSpeed, 3);

        // A second boost before the first has slowed down: each gives back its own speed.
        Play.Do("call GameManager.Restart", "wait 3");
        GameObject boost = GameObject.Find("Boost");
        // The copy shares the original's parent and sits 3 units further along x, with a
        // multiplier of 2, so the vehicle meets it while the first boost may still be active.
        GameObject second = UnityEngine.Object.Instantiate(boost, boost.transform.parent);
        second.transform.position = boost.transform.position + new Vector3(3, 0, 0);
        second.GetComponent<BoostVehicle>().maxSpeedMultiply = 2;
        Play.Do("click TapToPlay", "hold GasButton 25");
        Assert.Equal(10, Player.instance.GetComponent<SimpleControlVehicle>().maxSpeed, 3);
    }

    [Fact]
    public void PauseRestartNextPreviousHomeQuitAndFocus()
    {
        Menu();
        Drive.Level(1);
        // The timer text is read right after pausing; two seconds later it must be unchanged, and
        // after Unpause plus one second it must differ.
        Play.Do("click PauseButton");
        string timer = Play.Text("TimerText");
        Play.Do("wait 2");
        Assert.True(Game.pausePanel.activeSelf);
        Assert.Equal(timer, Play.Text("TimerText"));
        Play.Do("call GameManager.Unpause", "wait 1");
        Assert.NotEqual(timer, Play.Text("TimerText"));

        Play.Do("call GameManager.Restart");
        // Restart switches to the loading scene at once, before any wait.
        Assert.Equal("Loading_Scene", SceneManager.GetActiveScene().name);
        // Holding gas for 14 seconds and waiting 10 more is the same winning sequence as
        // Play.WinLevel; NextButton then moves the selection to level 2.
        Play.Do("wait 3", "click TapToPlay", "hold GasButton 14", "wait 10", "click NextButton", "wait 3");
        Assert.Equal(2, DataStorage.current.levelSelected);
        Play.Do("call GameManager.PreviousLevel", "wait 3");
        Assert.Equal(1, DataStorage.current.levelSelected);
        Assert.Equal(6, DataStorage.current.availableFuels);

        // With fuel at zero, restarting from the pause panel must show the out-of-fuel message and
        // leave time stopped at a scale of 0.
        DataStorage.current.availableFuels = 0;
        Play.Do("click TapToPlay", "click PauseButton", "call GameManager.Restart");
        Assert.True(Game.messagePanel.activeSelf);
        Assert.Equal("You are out of fuel! Please refuel to restart current level!", Game.descriptionText.text);
        Assert.Equal(0, Time.timeScale);

        // Closes the fuel message and unpauses before opening the quit panel, so that Escape
        // acting on the quit panel is what gets tested.
        Play.Do("call GameManager.OnBackButtonClickedFuel", "call GameManager.Unpause", "call GameManager.ActivateQuitPanel");
        Assert.True(Game.quitPanel.activeSelf);
        Play.Do("key Escape");
        Assert.False(Game.quitPanel.activeSelf);
        // Losing focus during play must bring up the pause panel and stop time.
        Play.Do("focus false");
        Assert.True(Game.pausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        Play.Do("call GameManager.SwitchToMenu", "wait 3");
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EveryPropReactsWhenTheVehicleArrives()
    {
        Menu();
        float highest = 0;
        bool elevatorOff = false, lightOn = false;
        // Runs after every frame of every level. It exits while no player exists, keeps the
        // highest vehicle y, and latches flags that stay true once seen. With ?. a missing
        // Elevator gives null, and null == false is false, so an absent object never sets a flag.
        Action look = () =>
        {
            if (Player.instance == null) return;
            highest = Mathf.Max(highest, Drive.Vehicle.position.y);
            elevatorOff |= GameObject.Find("Elevator")?.GetComponent<BoxCollider2D>().enabled == false;
            lightOn |= GameObject.Find("StreetLight")?.GetComponent<SpriteRenderer>().sprite?.name == "lights_on";
        };
        Vector3 platform = Vector3.zero;
        for (int level = 2; level <= 7; level++)
        {
            Drive.Level(level);
            // The start position is kept only when the level has a Platform; otherwise the
            // previous value stays, and it is compared only for level 2.
            Transform start = GameObject.Find("Platform")?.transform;
            if (start != null) platform = start.position;
            // Level 5 gets 45 seconds of gas and the others 30. A level passes if the vehicle got
            // beyond x 135 or the win panel is up.
            Drive.Hold("GasButton", level == 5 ? 45 : 30, look);
            Assert.True(Drive.Vehicle.position.x > 135 || Game.winPanel.activeSelf, "level " + level + " not finished");
            switch (level)
            {
                case 2:
                    Assert.True(lightOn);
                    Assert.NotEqual(platform, GameObject.Find("Platform").transform.position);
                    break;
                case 3:
                    Assert.True(GameObject.Find("Boat").GetComponent<Animator>().GetBool("isReady"));
                    Assert.True(GameObject.Find("Crane").GetComponent<Animator>().GetBool("isReady"));
                    break;
                case 4:
                    Assert.True(GameObject.Find("Train").GetComponent<Animator>().GetBool("isStarted"));
                    Assert.True(GameObject.Find("Whale").GetComponent<Animator>().GetBool("isStarted"));
                    break;
                case 5:
                    Assert.True(highest > 4);
                    Assert.Equal(70, GameObject.Find("Balloon").transform.position.x, 1);
                    Assert.Equal(120, GameObject.Find("ParachuteFlight").transform.position.x, 1);
                    break;
                case 6:
                    Assert.True(GameObject.Find("RopeStart").GetComponent<RopeScript>().ropeAnimator.GetBool("isStarted"));
                    Assert.Null(GameObject.Find("RopeAnchor"));
                    Assert.Equal(RigidbodyType2D.Dynamic, GameObject.Find("Plank").GetComponent<Rigidbody2D>().bodyType);
                    Assert.Equal("tree_4", GameObject.Find("Tree").GetComponent<SpriteRenderer>().sprite.name);
                    Assert.Null(GameObject.Find("TreeBlocker"));
                    break;
                case 7:
                    Assert.Equal("tent_3", GameObject.Find("Tent").GetComponent<SpriteRenderer>().sprite.name);
                    Assert.True(GameObject.Find("Box").GetComponent<Animator>().GetBool("isHit"));
                    Assert.True(elevatorOff);
                    Assert.NotNull(GameObject.Find("Bridge").GetComponent<Rigidbody2D>());
                    Assert.Null(GameObject.Find("BridgePiece"));
                    Assert.Equal("splash_1", GameObject.Find("Pond").GetComponent<WaterSplash>().waterAnimation.GetComponent<SpriteRenderer>().sprite.name);
                    break;
            }
            // The wait lets the win sequence end before going back to the menu; the next
            // Drive.Level then selects its level directly.
            Play.Do("wait 10", "call GameManager.SwitchToMenu", "wait 3");
        }
    }

    [Fact]
    public void CameraFollowsLayersScrollAndAmbientMotionRuns()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        GameObject logo = GameObject.Find("Logo");
        Sprite frame = logo.GetComponent<UnityEngine.UI.Image>().sprite;
        Vector3 cloud = GameObject.Find("Cloud").transform.localPosition;
        // After 0.15 seconds the logo must show another sprite, and after 2 more the cloud must
        // have moved.
        Play.Do("wait 0.15");
        Assert.NotEqual(frame, logo.GetComponent<UnityEngine.UI.Image>().sprite);
        Play.Do("wait 2");
        Assert.NotEqual(cloud, GameObject.Find("Cloud").transform.localPosition);
        Play.ToLevels();
        // Cash and two stars on level 1 are set straight in the save before the panels are opened,
        // so the upgrade mark and the star icons are drawn from these values.
        DataStorage.current.totalCash = 1000;
        DataStorage.current.listOfLevels[0].starsCount = 2;
        Play.Do("call MainMenuScript.PanelsNavigation 9", "wait 0.5");
        Assert.True(UpgradeCheckScript.instance.hasUpgradeMark.GetComponent<UnityEngine.UI.Image>().color.a < 1);
        Play.Do("call MainMenuScript.PanelsNavigation 2", "click VehicleButton1", "call MainMenuScript.PanelsNavigation 8");
        Assert.True(GameObject.Find("LevelButton1.Star2").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameObject.Find("LevelButton1.Star3").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(GameObject.Find("LevelButton3.Lock").activeSelf);

        Drive.Level(1);
        // The sign's x is compared to one decimal place against 8.89 minus 1.
        Assert.Equal(8.89f - 1, GameObject.Find("Sign").transform.position.x, 1);
        Vector3 bird = GameObject.Find("Bird").transform.localPosition;
        Drive.Hold("GasButton", 6, () => { });
        // The camera must sit between 5 units behind and 1 unit ahead of the vehicle along x.
        Assert.InRange(Camera.main.transform.position.x, Drive.Vehicle.position.x - 5, Drive.Vehicle.position.x + 1);
        Assert.True(GameObject.FindGameObjectWithTag("Layer1").GetComponent<ScrollingLayer>().mainRenderer.material.mainTextureOffset.x > 0);
        Assert.True(GameObject.FindGameObjectWithTag("Layer2").GetComponent<ScrollingLayer>().mainRenderer.material.mainTextureOffset.x > 0);
        Assert.NotEqual(bird, GameObject.Find("Bird").transform.localPosition);
        Animator plane = GameObject.Find("Plane").GetComponent<Animator>();
        bool flew = false;
        // Runs about 35 seconds of game time frame by frame, latching whether the plane's
        // "isStarted" flag was ever set.
        for (int i = 0; i < 35 / Engine.FrameTime; i++)
        {
            Engine.Frame();
            flew |= plane.GetBool("isStarted");
        }
        Assert.True(flew);
    }
}
