// The scenes the game loads, in build order, with the objects and components each script looks up.
// Unity keeps these in scene files; here the host builds them. Buttons get the handlers the scenes
// wire to them.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class GameHost
{
    /// <summary>
    /// Boot loads this name first, and RegisterScenes maps it to Splash.
    /// </summary>
    public const string SplashScene = "Splash";

    /// <summary>
    /// The game and bonus scenes share one builder and differ only in its flag.
    /// </summary>
    static void RegisterScenes()
    {
        Engine.RegisterScene(SplashScene, Splash);
        Engine.RegisterScene(ReferencesScript.MAIN_SCENE, MainMenu);
        Engine.RegisterScene(ReferencesScript.LOADING_SCENE, Loading);
        Engine.RegisterScene(ReferencesScript.GAME_SCENE, () => Level(false));
        Engine.RegisterScene(ReferencesScript.BONUS_SCENE, () => Level(true));
    }

    /// <summary>
    /// The object is a new root named as given, and that name is what click, look and Find match.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The Button that UiObject placeholders already carry is reused, and one is added only when
    /// absent. Each call appends another listener.
    /// </summary>
    static void Wire(GameObject button, UnityAction action)
    {
        (button.GetComponent<Button>() ?? button.AddComponent<Button>()).onClick.AddListener(action);
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects) go.SetActive(false);
    }

    /// <summary>
    /// The second argument of SetParent is false, so local position and scale are kept. Objects
    /// that Fill placed under a script's own root move under the panel, are hidden with it and can
    /// be named as "panel/child".
    /// </summary>
    static void Under(GameObject parent, params Component[] parts)
    {
        foreach (Component c in parts) c.transform.SetParent(parent.transform, false);
    }

    /// <summary>
    /// Arguments alternate name and count, so Lengths("GameBg", 12) maps GameBg to 12. Array fields
    /// left out get length 0 from Fill.
    /// </summary>
    static Dictionary<string, int> Lengths(params object[] pairs)
    {
        Dictionary<string, int> d = new Dictionary<string, int>();
        for (int i = 0; i < pairs.Length; i += 2) d[(string)pairs[i]] = (int)pairs[i + 1];
        return d;
    }

    /// <summary>
    /// The two buttons are added in order, so the sound button is child 0 of the parent and the
    /// music button child 1. The level managers rely on those indexes. Only the sound button is
    /// returned.
    /// </summary>
    static GameObject SoundButtons(Transform parent)
    {
        GameObject sound = Placeholders.UiObject("SoundButton", parent);
        sound.tag = "Sound";
        GameObject music = Placeholders.UiObject("MusicButton", parent);
        music.tag = "Music";
        return sound;
    }

    /// <summary>
    /// Both the main menu and the level scenes build this "Manager" object, with an AudioSource and
    /// TimeManagement.
    /// </summary>
    static void Manager()
    {
        GameObject manager = new GameObject("Manager") { tag = "Manager" };
        manager.AddComponent<AudioSource>();
        manager.AddComponent<TimeManagement>();
    }

    // 0: the splash, with the objects kept across scenes. SoundManager comes first: its Start loads
    // the save that every other script reads.
    static void Splash()
    {
        SoundManager sound = Script<SoundManager>("SoundManager");
        sound.gameObject.AddComponent<AudioSource>();
        // Fill is called with each script's own transform, so the placeholders sit under that
        // script's object.
        Placeholders.Fill(sound, sound.transform, Lengths("GameBg", 12));

        ReferencesScript references = Script<ReferencesScript>("References");
        // References gets 12 progress bar icons and 4 part icons.
        Placeholders.Fill(references, references.transform, Lengths("progressBarIcon", 12, "partsIcon", 4));

        AdvertisementManager ads = Script<AdvertisementManager>("AdvertisementManager");
        ads.AdMobInterstitialID_1 = "entrance";
        ads.AdMobInterstitialID_2 = "after-six-games";
        ads.AdMobRewardedVideoID_1 = "rewarded";
        ads.FacebookInterstitialID_1 = "entrance";
        ads.FacebookInterstitialID_2 = "after-six-games";
        ads.FacebookRewardedID_1 = "refuel";
        ads.FacebookRewardedID_2 = "unlock-wheel";
        ads.FacebookRewardedID_3 = "unlock-color";
        ads.UnityGameId = "game";
        ads.AdColonyAppID = "app";
        ads.AdColonyZoneID = "zone";

        // The start button is renamed so "click StartButton" can name it. Both it and the loading
        // object start hidden, and Click ignores hidden objects, so the button is clickable only
        // once something activates it.
        SimpleHideSplash splash = Script<SimpleHideSplash>("Splash");
        Placeholders.Fill(splash, splash.transform);
        splash.startButton.name = "StartButton";
        Wire(splash.startButton, splash.OnStartButtonClicked);
        Hide(splash.loading, splash.startButton);
    }

    static void Loading()
    {
        // The loading bar placeholder gets an Animation component added on top of its placeholder
        // parts.
        LoadingManager loading = Script<LoadingManager>("Loading");
        Placeholders.Fill(loading, loading.transform);
        loading.loadingBar.AddComponent<Animation>();
    }

    // 1: the main menu with every manager the menu jobs use.
    static void MainMenu()
    {
        // The manager and the achievement templates are built before any menu script.
        Manager();
        AchievementControll achievements = Achievements();

        MainMenuScript menu = Script<MainMenuScript>("MainMenu");
        Placeholders.Fill(menu, menu.transform, Lengths("worldSelectButtons", 3, "bonusSelectButtons", 3, "vehicleSelectButtons", 4,
            "lockedVehicles", 12, "unlockedVehicles", 12, "rewardIcons", 2));
        SoundButtons(menu.panelMain.transform);
        // levelSelectButtons is not in Lengths, so Fill leaves it empty. It is then replaced by
        // ten level buttons under the level select panel.
        menu.levelSelectButtons = new GameObject[10];
        for (int i = 0; i < 10; i++) menu.levelSelectButtons[i] = LevelButton("LevelButton" + (i + 1), menu.panelLevelSelect.transform);
        for (int i = 0; i < 3; i++)
        {
            // world is declared inside the loop body, so each lambda keeps its own value.
            // Capturing i would read 3 in every one of them.
            int world = i + 1;
            menu.worldSelectButtons[i].name = "WorldButton" + world;
            menu.worldSelectButtons[i].transform.SetParent(menu.panelWorldSelect.transform, false);
            Wire(menu.worldSelectButtons[i], () => menu.ChooseTerrain(world));
            // Child 0 is the first child that UiObject creates. It becomes the lock and gets its
            // own handler.
            menu.worldSelectButtons[i].transform.GetChild(0).name = "WorldButton" + world + "Lock";
            Wire(menu.worldSelectButtons[i].transform.GetChild(0).gameObject, menu.OnLockedWorldClicked);
            menu.bonusSelectButtons[i].name = "BonusButton" + world;
            menu.bonusSelectButtons[i].transform.SetParent(menu.panelWorldSelect.transform, false);
            // BonusLevels.instance is read when the button is clicked, not here, so it does not
            // matter that BonusLevels is created later in this method. Bonus buttons start
            // inactive.
            Wire(menu.bonusSelectButtons[i], () => BonusLevels.instance.OnBonusButtonClicked(world));
            menu.bonusSelectButtons[i].SetActive(false);
        }
        // The four vehicle buttons are only named and placed, with no handler wired here.
        for (int i = 0; i < 4; i++)
        {
            menu.vehicleSelectButtons[i].name = "VehicleButton" + (i + 1);
            menu.vehicleSelectButtons[i].transform.SetParent(menu.panelVehicleSelect.transform, false);
        }
        // Yes confirms the purchase, while No and Back both close the pop-up.
        Under(menu.panelPopUp, menu.popUpText, menu.yesButtonPopUp.transform, menu.noButtonPopUp.transform, menu.backButtonPopUp.transform);
        menu.yesButtonPopUp.name = "YesButton";
        menu.noButtonPopUp.name = "NoButton";
        menu.backButtonPopUp.name = "BackButton";
        Wire(menu.yesButtonPopUp, menu.ConfirmPurchase);
        Wire(menu.noButtonPopUp, menu.ClosePopUpPanel);
        Wire(menu.backButtonPopUp, menu.ClosePopUpPanel);
        Under(menu.panelReminder, menu.reminderText);
        Under(menu.panelReward, menu.rewardDescription, menu.vehicleReward.transform, menu.treasureReward.transform,
            menu.hourlyText.transform, menu.dailyText.transform);
        Under(menu.panelSettings, menu.graphicsSettingsText);
        Under(menu.panelPurchaseVehicle, menu.dollarPrice, menu.goldPrice);
        menu.rewardAnimator.gameObject.name = "RewardAnimator";
        menu.vehicleReward.transform.GetChild(0).gameObject.AddComponent<Image>();
        // panelMain is left out of this list, so the main panel is the only menu panel visible
        // when the scene opens.
        Hide(menu.panelVehicleSelect, menu.panelLevelSelect, menu.panelSettings, menu.panelWorldSelect, menu.panelBonusWorld,
            menu.panelUpgrades, menu.panelColorSelect, menu.panelWheelsSelect, menu.panelVehicleUpgrade, menu.panelInventory,
            menu.panelPopUp, menu.panelFuelRecharging, menu.panelPurchaseVehicle, menu.panelReward, menu.panelMenu,
            menu.panelAchievements, menu.panelHowToUse, menu.panelInfo, menu.panelLicences, menu.panelReminder, menu.panelExit);

        AchievementPanelScript panel = Script<AchievementPanelScript>("AchievementPanel");
        // The controller is assigned before Fill, and Fill only fills null references, so this
        // assignment is kept.
        panel.achievementControll = achievements;
        // The counts match the templates that Achievements builds: 12 vehicle distances, 3 worlds
        // of stars, 2 money, 2 unlocks, 2 upgrades and 3 performances.
        Placeholders.Fill(panel, menu.panelAchievements.transform, Lengths(
            "vehicleDistanceDescription", 12, "vehicleDistanceTier", 12, "vehicleDistanceProgress", 12, "vehicleDistanceMoneyPrize", 12, "vehicleDistanceGoldPrize", 12, "vehicleDistanceClaimButton", 12,
            "starsCollectedDescription", 3, "starsCollectedTier", 3, "starsCollectedProgress", 3, "starsCollectedMoneyPrize", 3, "starsCollectedGoldPrize", 3, "starsCollectedClaimButton", 3,
            "moneyAchieDescription", 2, "moneyAchieTier", 2, "moneyAchieProgress", 2, "moneyAchieMoneyPrize", 2, "moneyAchieGoldPrize", 2, "moneyAchieClaimButton", 2,
            "unlocksDescription", 2, "unlocksTier", 2, "unlocksProgress", 2, "unlocksMoneyPrize", 2, "unlocksGoldPrize", 2, "unlocksClaimButton", 2,
            "upgradesDescription", 2, "upgradesTier", 2, "upgradesProgress", 2, "upgradesMoneyPrize", 2, "upgradesGoldPrize", 2, "upgradesClaimButton", 2,
            "performancesDescription", 3, "performancesTier", 3, "performancesProgress", 3, "performancesMoneyPrize", 3, "performancesGoldPrize", 3, "performancesClaimButton", 3));
        panel.achieIndicator.transform.SetParent(menu.panelMain.transform, false);

        FuelManager fuel = Script<FuelManager>("FuelManager");
        // There are 10 fuel cans, each with a start and an end position. Every end position sits
        // 10 units above its parent.
        Placeholders.Fill(fuel, menu.panelMain.transform, Lengths("fuelCans", 10, "startPositions", 10, "endPositions", 10));
        for (int i = 0; i < 10; i++) fuel.endPositions[i].localPosition = new Vector3(0, 10, 0);

        UpgradeCheckScript upgrades = Script<UpgradeCheckScript>("UpgradeCheck");
        // The arrays are filled before Fill, which skips arrays that are already non-empty. Part
        // prices go from 500 for vehicle 1 to 6000 for vehicle 12. Every stat starts at 40 + 5 *
        // i, which gives 40 for vehicle 1 and 95 for vehicle 12.
        upgrades.initialPartsPrice = new int[12];
        upgrades.initialVehiclesStats = new Vector4[12];
        for (int i = 0; i < 12; i++)
        {
            upgrades.initialPartsPrice[i] = 500 * (i + 1);
            upgrades.initialVehiclesStats[i] = new Vector4(40 + 5 * i, 40 + 5 * i, 40 + 5 * i, 40 + 5 * i);
        }
        Placeholders.Fill(upgrades, menu.panelVehicleUpgrade.transform, Lengths("movingPanels", 4, "engineExtras", 10,
            "suspensionExtras", 10, "tiresExtras", 10, "fourWDExtras", 10));
        // These sliders get 200 instead of the 100 that every placeholder Slider receives.
        foreach (Slider s in new[] { upgrades.maxSpeedSlider, upgrades.dampingSlider, upgrades.gripSlider, upgrades.controlSlider }) s.maxValue = 200;
        upgrades.hasUpgradeMark.AddComponent<BlinkingImage>();
        upgrades.hasUpgradeMark.transform.SetParent(menu.panelUpgrades.transform, false);

        InventoryManager inventory = Script<InventoryManager>("Inventory");
        // The prefab is built as an asset from a parentless UiObject.
        inventory.upgradePartPrefab = Engine.BuildAsset(() => Placeholders.UiObject("UpgradePart", null));
        Placeholders.Fill(inventory, menu.panelInventory.transform, Lengths("movingPanels", 4, "vehicleSelectNotifications", 4));
        // The confirmation panel and its buttons are named, so the sell flow can be clicked as
        // "ConfirmationPanel/SellYesButton". The panel starts hidden.
        Under(menu.panelInventory, inventory.confirmationPanel.transform);
        inventory.confirmationPanel.name = "ConfirmationPanel";
        Under(inventory.confirmationPanel, inventory.buttonUse.transform, inventory.buttonSell.transform, inventory.buttonBack.transform,
            inventory.buttonYes.transform, inventory.buttonNo.transform, inventory.descriptionText);
        inventory.buttonUse.name = "UseButton";
        inventory.buttonSell.name = "SellButton";
        inventory.buttonBack.name = "PartBackButton";
        inventory.buttonYes.name = "SellYesButton";
        inventory.buttonNo.name = "SellNoButton";
        inventory.confirmationPanel.SetActive(false);
        foreach (GameObject n in inventory.vehicleSelectNotifications) n.AddComponent<BlinkingImage>();
        inventory.upgradePageNotification.AddComponent<BlinkingImage>();

        ChooseColorAndWheelsScript colors = Script<ChooseColorAndWheelsScript>("ColorsAndWheels");
        colors.canvasWheelPrefab = Engine.BuildAsset(() => Placeholders.UiObject("WheelButton", null));
        Placeholders.Fill(colors, menu.panelWheelsSelect.transform, Lengths("colorButtons", 5, "unlockedColor", 5, "lockedColor", 5));
        for (int i = 0; i < 5; i++)
        {
            // Colour buttons start at colour 2: button index 0 is named ColorButton2 and calls
            // SetColor(2), and so on up to ColorButton6.
            int color = i + 2;
            colors.colorButtons[i].name = "ColorButton" + color;
            colors.colorButtons[i].transform.SetParent(menu.panelColorSelect.transform, false);
            Wire(colors.colorButtons[i], () => colors.SetColor(color));
        }

        RewardsManager rewards = Script<RewardsManager>("Rewards");
        Placeholders.Fill(rewards, menu.panelReward.transform);

        UnlockTimerScript timers = Script<UnlockTimerScript>("UnlockTimers");
        Placeholders.Fill(timers, menu.panelVehicleSelect.transform, Lengths("unlockButtons", 3, "claimButtons", 3, "vehicleUnlockNotifications", 3, "carTimer", 3));
        for (int i = 0; i < 3; i++)
        {
            // slot is the vehicle number, 2 to 4, passed to the purchase handler. index is the
            // zero-based entry passed to ClaimReward. Both buttons of a slot start hidden.
            int slot = i + 2;
            int index = i;
            timers.unlockButtons[i].name = "BuyVehicle" + slot;
            timers.claimButtons[i].name = "ClaimVehicle" + slot;
            Wire(timers.unlockButtons[i], () => menu.OnPurchaseVehicleClicked(slot));
            Wire(timers.claimButtons[i], () => timers.ClaimReward(index));
            Hide(timers.unlockButtons[i], timers.claimButtons[i]);
        }
        Under(menu.panelMain, timers.dailyTimerText, timers.hourlyTimerText);
        Under(menu.panelReward, timers.claimRewardButton.transform, timers.claimVehicleButton.transform);
        timers.claimRewardButton.name = "ClaimRewardButton";
        // The reward animator's object gets the claim reward button to show and hide as the
        // animation flags change.
        menu.rewardAnimator.gameObject.AddComponent<RewardChestAnimation>().claimButton = timers.claimRewardButton;
        timers.claimVehicleButton.name = "ClaimVehicleButton";

        WorldMapNavigation map = Script<WorldMapNavigation>("WorldMap");
        Placeholders.Fill(map, menu.panelWorldSelect.transform, Lengths("worldPositions", 3, "bonusPositions", 3));
        for (int i = 0; i < 3; i++)
        {
            // World i sits at (300i, 100i) and its bonus marker at (300i + 150, 100i + 200). For
            // example, i = 1 gives (300, 100) and (450, 300).
            map.worldPositions[i].localPosition = new Vector3(300 * i, 100 * i, 0);
            map.bonusPositions[i].localPosition = new Vector3(300 * i + 150, 100 * i + 200, 0);
        }

        BonusLevels bonus = Script<BonusLevels>("BonusLevels");
        bonus.bonusPrefab = Engine.BuildAsset(() => Placeholders.UiObject("BonusStage", null));
        Placeholders.Fill(bonus, menu.panelBonusWorld.transform, Lengths("bonusIcon", 3));
        bonus.buttonPlay.name = "PlayBonusButton";
        // The Play button of the bonus panel starts the chosen bonus stage.
        Wire(bonus.buttonPlay, bonus.PlayBonusStage);

        LocalNotification notifications = Script<LocalNotification>("LocalNotification");
        notifications.gameName = Application.productName;
        notifications.descriptionText = "Come back and drive!";

        RateMe rate = Script<RateMe>("RateMe");
        rate.privacyPolicy = "https://example.com/privacy";
        rate.licenceLink = "https://example.com/licences";

        TouchZoom zoom = Script<TouchZoom>("TouchZoom");
        // The map is nested under an object carrying a ScrollRect, starts at 0.3 scale and has a
        // centre marker as its child.
        GameObject scroll = Placeholders.Child("MapScroll", menu.panelWorldSelect.transform);
        scroll.AddComponent<ScrollRect>();
        zoom.map = Placeholders.Child("Map", scroll.transform).transform;
        zoom.map.localScale = new Vector3(0.3f, 0.3f, 1);
        zoom.centerObject = Placeholders.Child("MapCenter", zoom.map).transform;

        // Menu decorations: an animated logo and a cloud crossing the screen.
        ImageAnimator logo = Placeholders.Child("Logo", menu.panelMain.transform).AddComponent<ImageAnimator>();
        // There is one looping "Idle" animation of three frames at 10 frames per second.
        logo.animList = new[] { new ImageAnimator.ImageAnimation { animName = "Idle", fps = 10, wrapMode = WrapMode.Loop,
            images = new[] { new Sprite { name = "logo_1" }, new Sprite { name = "logo_2" }, new Sprite { name = "logo_3" } } } };
        CanvasElements cloud = Placeholders.Child("Cloud", menu.panelMain.transform).AddComponent<CanvasElements>();
        // The cloud runs between positions 2400 apart, at speed 200.
        cloud.startPosition = -1200;
        cloud.endPosition = 1200;
        cloud.speed = 200;
    }

    static GameObject LevelButton(string name, Transform parent)
    {
        GameObject button = Placeholders.Child(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        MenuStars stars = button.AddComponent<MenuStars>();
        // Each star child holds a child named "Fill". Those names repeat across buttons, so a path
        // such as "LevelButton1/LevelButton1.Star1/Fill" picks out one of them.
        for (int i = 1; i <= 3; i++) Placeholders.Child("Fill", Placeholders.Child(name + ".Star" + i, button.transform).transform);
        stars.littleLock = Placeholders.Child(name + ".Lock", button.transform);
        stars.Locked = new Sprite { name = "level_locked" };
        stars.Unlocked = new Sprite { name = "level_unlocked" };
        return button;
    }

    // The templates sit under AchievementControll, so they are kept across scenes with it.
    static AchievementControll Achievements()
    {
        AchievementControll control = Script<AchievementControll>("AchievementControll");
        // IDs are handed out by call order starting at 1. TotalDistance is 1 and VehicleDistance1
        // to 12 are 2 to 13. LevelsCompleted is 14, StarsCollected1 to 3 are 15 to 17, the money,
        // unlock and upgrade templates are 18 to 23, the performances are 24 to 26 and
        // TimeSpentDriving is 27. Reordering these calls renumbers them.
        int id = 0;
        T Template<T>(string name) where T : AchievementTemplate
        {
            T t = Placeholders.Child(name, control.transform).AddComponent<T>();
            // The field is set by name on the runtime type, so every template type needs a public
            // achievementID field.
            t.GetType().GetField("achievementID").SetValue(t, ++id);
            return t;
        }
        MilestoneAchievement Milestone(string name, MilestoneAchievement.MilestoneAchievementType type, int vehicle = 0)
        {
            MilestoneAchievement m = Template<MilestoneAchievement>(name);
            m.type = type;
            // Templates that are not per vehicle keep vehicle 0.
            m.vehicleID = vehicle;
            return m;
        }

        control.distanceAchievementTotal = Milestone("TotalDistance", MilestoneAchievement.MilestoneAchievementType.totalDistance);
        control.distanceAchievementsVehicleBased = new AchievementTemplate[12];
        for (int v = 1; v <= 12; v++)
            control.distanceAchievementsVehicleBased[v - 1] = Milestone("VehicleDistance" + v, MilestoneAchievement.MilestoneAchievementType.vehicleDistance, v);
        control.levelsCompletedAchievement = Milestone("LevelsCompleted", MilestoneAchievement.MilestoneAchievementType.levelsCompleted);
        control.starsCollectedAchievements = new AchievementTemplate[3];
        for (int w = 1; w <= 3; w++)
        {
            StarsCollectedAchievement stars = Template<StarsCollectedAchievement>("StarsCollected" + w);
            stars.worldSelected = w;
            control.starsCollectedAchievements[w - 1] = stars;
        }
        MoneyAchievement collected = Template<MoneyAchievement>("DollarsCollected");
        collected.type = MoneyAchievement.MoneyAchievementType.dollarsCollected;
        MoneyAchievement spent = Template<MoneyAchievement>("DollarsSpent");
        spent.type = MoneyAchievement.MoneyAchievementType.dollarsSpent;
        control.moneyAchievements = new AchievementTemplate[] { collected, spent };
        UnlocksAchievement vehicles = Template<UnlocksAchievement>("VehiclesUnlocked");
        vehicles.type = UnlocksAchievement.UnlocksAchievementType.unlockVehicle;
        UnlocksAchievement worlds = Template<UnlocksAchievement>("WorldsUnlocked");
        worlds.type = UnlocksAchievement.UnlocksAchievementType.unlockWorld;
        control.unlocksAchievements = new AchievementTemplate[] { vehicles, worlds };
        UpgradesAchievement full = Template<UpgradesAchievement>("FullyUpgraded");
        full.type = UpgradesAchievement.UpgradesAchievementType.fullyUpgraded;
        UpgradesAchievement parts = Template<UpgradesAchievement>("PartsUpgraded");
        parts.type = UpgradesAchievement.UpgradesAchievementType.partsUpgraded;
        control.upgradesAchievements = new AchievementTemplate[] { full, parts };
        control.performancesAchievements = new AchievementTemplate[3];
        InGamePerformancesAchievement.InGamePerformancesType[] kinds = { InGamePerformancesAchievement.InGamePerformancesType.frontFlips,
            InGamePerformancesAchievement.InGamePerformancesType.backFlips, InGamePerformancesAchievement.InGamePerformancesType.airTime };
        for (int i = 0; i < 3; i++)
        {
            // The enum's name is appended as written, giving for example "PerformancesfrontFlips".
            InGamePerformancesAchievement p = Template<InGamePerformancesAchievement>("Performances" + kinds[i]);
            p.type = kinds[i];
            control.performancesAchievements[i] = p;
        }
        control.timeSpentAchievement = Template<TimeSpentDrivingAchievement>("TimeSpentDriving");
        return control;
    }

    // Game_Scene and Bonus_Scene: the camera builds the level and vehicle from Resources.
    static void Level(bool bonusMode)
    {
        Manager();
        GameObject header = new GameObject("Header");
        // The header's first two children are the sound and music buttons. The mode manager later
        // moves them under its pause panel.
        SoundButtons(header.transform);

        TimerScript timer = Script<TimerScript>("Timer");
        Placeholders.Fill(timer, timer.transform);
        timer.txtTimer.name = "TimerText";

        // The mode's manager starts before the camera, whose Start hands it the level's timers.
        if (bonusMode) BonusManager(timer, header);
        else GameManagerObject(timer, header);

        // The MainCamera tag is what makes Camera.main return this camera, and Hold depends on it.
        GameObject cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.transform.position = new Vector3(0, 2, -10);
        cameraObject.AddComponent<Camera>();
        string[] buttons = { "GasButton", "BrakeButton", "TiltForwardButton", "TiltBackButton" };
        // Gas and brake sit at the outer right and left with 2 by 2 boxes. The two tilt buttons
        // sit inside them with radius-1 circles. The local z of 10 with the camera at -10 puts
        // them at world z 0.
        Vector3[] places = { new Vector3(7, -3.5f, 10), new Vector3(-7, -3.5f, 10), new Vector3(4.5f, -3.5f, 10), new Vector3(-4.5f, -3.5f, 10) };
        for (int i = 0; i < 4; i++)
        {
            GameObject b = Placeholders.Child(buttons[i], cameraObject.transform);
            b.layer = 5;
            b.transform.localPosition = places[i];
            b.AddComponent<SpriteRenderer>();
            if (i < 2) b.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            else b.AddComponent<CircleCollider2D>().radius = 1;
        }
        CameraControl follow = cameraObject.AddComponent<CameraControl>();
        follow.initialPlayerPosition = new Vector3(0, 1, 0);
        follow.offset = new Vector3(0, -1, 0);
        // The background layers and the birds, plane and clouds ride with the camera.
        follow.movingLayer = Placeholders.Child("MovingLayer", cameraObject.transform);
        follow.movingElements = Placeholders.Child("MovingElements", cameraObject.transform);
        for (int w = 1; w <= 3; w++) Ambient(w, follow.movingElements.transform);

        LevelProgress progress = cameraObject.AddComponent<LevelProgress>();
        progress.terrains = new GameObject[3];
        // Each world's terrain is built as a separate parentless asset.
        for (int w = 1; w <= 3; w++)
        {
            int world = w;
            progress.terrains[w - 1] = Engine.BuildAsset(() => Placeholders.Child("Terrain" + world, null));
        }
        // Fill puts the progress placeholders under the header, and the bar is renamed so it can
        // be looked up.
        Placeholders.Fill(progress, header.transform);
        progress.progressBar.name = "ProgressBar";

        GameObject sign = new GameObject("Sign");
        // The sign sprite is 2 by 1 and is placed against the right edge, offset by half its size.
        sign.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "sign", size = new Vector2(2, 1) };
        DynamicObjectPositioning place = sign.AddComponent<DynamicObjectPositioning>();
        place.edge = DynamicObjectPositioning.Edge.rightEdge;
        place.offsetSize = DynamicObjectPositioning.OffsetSize.halfSize;

        FuelManager fuel = Script<FuelManager>("FuelManager");
        // The level scenes build their own FuelManager with the same 10 cans as the menu's.
        Placeholders.Fill(fuel, header.transform, Lengths("fuelCans", 10, "startPositions", 10, "endPositions", 10));
    }

    static void GameManagerObject(TimerScript timer, GameObject header)
    {
        GameManager gm = Script<GameManager>("GameManager");
        gm.timer = timer;
        // The timer and star value are set before Fill, so Fill keeps them.
        gm.initialStarValue = 100;
        Placeholders.Fill(gm, gm.transform);
        Under(gm.pausePanel, header.transform.GetChild(0), header.transform.GetChild(1));
        Under(gm.messagePanel, gm.descriptionText, gm.fuelNumberText, gm.watchVideoButton.transform, gm.goldRefuelButton.transform,
            gm.yesButton.transform, gm.noButton.transform, gm.cancelButton.transform, gm.fuelParent.transform);
        Under(gm.reminderPanel, gm.reminderText);
        Under(gm.winPanel, gm.previousButton.transform, gm.nextButton.transform, gm.homeButton.transform, gm.restartButton.transform,
            gm.imgStar1.transform, gm.imgStar2.transform, gm.imgStar3.transform, gm.timeBonusSlider);
        // The tap-to-play object is created under the start panel. The start panel and pause
        // button are not hidden below, so tap-to-play is the first thing that can be clicked.
        GameObject tap = Placeholders.UiObject("TapToPlay", gm.startPanel.transform);
        Wire(tap, gm.TapToPlayButton);
        Wire(gm.pauseButton, gm.Pause);
        Wire(gm.previousButton, gm.PreviousLevel);
        Wire(gm.nextButton, gm.NextLevel);
        Wire(gm.homeButton, gm.SwitchToMenu);
        Wire(gm.restartButton, gm.Restart);
        Wire(gm.watchVideoButton, gm.OnWatchButtonClicked);
        Wire(gm.goldRefuelButton, gm.OnGoldButtonClicked);
        Wire(gm.yesButton, gm.OnYesButtonClickedFuel);
        Wire(gm.noButton, gm.OnNoButtonClickedFuel);
        Wire(gm.cancelButton, gm.OnBackButtonClickedFuel);
        foreach (GameObject b in new[] { gm.previousButton, gm.nextButton, gm.homeButton, gm.restartButton, gm.pauseButton,
            gm.watchVideoButton, gm.goldRefuelButton, gm.yesButton, gm.noButton, gm.cancelButton })
            b.name = char.ToUpper(FieldName(gm, b)[0]) + FieldName(gm, b).Substring(1);
        Hide(gm.pausePanel, gm.winPanel, gm.quitPanel, gm.messagePanel, gm.reminderPanel, gm.headerPanel, gm.imgStar1, gm.imgStar2, gm.imgStar3,
            gm.previousButton, gm.nextButton, gm.homeButton, gm.restartButton);
    }

    static void BonusManager(TimerScript timer, GameObject header)
    {
        BonusGameManager bm = Script<BonusGameManager>("BonusGameManager");
        bm.timer = timer;
        // The bonus manager gets 3 reward sprites and a smaller win panel, with only next, restart
        // and home.
        Placeholders.Fill(bm, bm.transform, Lengths("rewardSprites", 3));
        Under(bm.pausePanel, header.transform.GetChild(0), header.transform.GetChild(1));
        Under(bm.messagePanel, bm.descriptionText, bm.fuelNumberText, bm.watchVideoButton.transform, bm.goldRefuelButton.transform,
            bm.yesButton.transform, bm.noButton.transform, bm.cancelButton.transform, bm.fuelParent.transform);
        Under(bm.reminderPanel, bm.reminderText);
        Under(bm.winPanel, bm.buttonNext.transform, bm.buttonRestart.transform, bm.buttonHome.transform);
        GameObject tap = Placeholders.UiObject("TapToPlay", bm.startPanel.transform);
        Wire(tap, bm.TapToPlayButton);
        Wire(bm.buttonPause, bm.PauseGame);
        Wire(bm.buttonNext, bm.NextLevel);
        Wire(bm.buttonRestart, bm.RestartLevel);
        Wire(bm.buttonHome, bm.OnButtonHome);
        Wire(bm.watchVideoButton, bm.OnWatchButtonClicked);
        Wire(bm.goldRefuelButton, bm.OnGoldButtonClicked);
        Wire(bm.yesButton, bm.OnYesButtonClickedFuel);
        Wire(bm.noButton, bm.OnNoButtonClickedFuel);
        Wire(bm.cancelButton, bm.OnBackButtonClickedFuel);
        foreach (GameObject b in new[] { bm.buttonPause, bm.buttonNext, bm.buttonRestart, bm.buttonHome,
            bm.watchVideoButton, bm.goldRefuelButton, bm.yesButton, bm.noButton, bm.cancelButton })
            b.name = char.ToUpper(FieldName(bm, b)[0]) + FieldName(bm, b).Substring(1);
        Hide(bm.pausePanel, bm.winPanel, bm.quitPanel, bm.messagePanel, bm.reminderPanel, bm.headerPanel,
            bm.buttonNext, bm.buttonRestart, bm.buttonHome);
    }

    static string FieldName(object owner, object value)
    {
        // Fields are scanned in GetFields order, and the first one holding the same reference
        // wins. When no field matches, the name is "button", which the callers turn into "Button".
        foreach (System.Reflection.FieldInfo f in owner.GetType().GetFields())
            if (ReferenceEquals(f.GetValue(owner), value)) return f.Name;
        return "button";
    }

    // One child of the camera's moving elements per world: a bird, a plane and drifting clouds.
    static void Ambient(int world, Transform parent)
    {
        // Each world's bird, plane and clouds go under their own group object.
        GameObject elements = Placeholders.Child("World" + world + "Elements", parent);
        FlyingElements bird = Placeholders.Child("Bird", elements.transform).AddComponent<FlyingElements>();
        bird.coordX = new Vector2(20, -20);
        bird.coordY = new Vector2(6, 3);
        bird.startDelay = 1;
        PlaneScript plane = Placeholders.Child("Plane", elements.transform).AddComponent<PlaneScript>();
        plane.planeAnimator = plane.gameObject.AddComponent<Animator>();
        MovingLayer clouds = Placeholders.Child("Clouds", elements.transform).AddComponent<MovingLayer>();
        clouds.childs = new MovingLayer.MovingObject[2];
        for (int i = 0; i < 2; i++)
        {
            Transform cloud = Placeholders.Child("Cloud" + (i + 1), clouds.transform).transform;
            cloud.localPosition = new Vector3(10 * i, 5, 0);
            // The two clouds start at x 0 and x 10, height 5, and are given startAt 20 and resetAt
            // -20.
            clouds.childs[i] = new MovingLayer.MovingObject { transform = cloud, startAt = 20, resetAt = -20 };
        }
        // All three world groups are built inactive.
        elements.SetActive(false);
    }
}

// The reward panel's animation, as far as the game relies on it: the chest comes up with its Claim
// button while a money or part reward is drawn, and goes down with it when both are cleared.
public class RewardChestAnimation : MonoBehaviour
{
    public GameObject claimButton;

    void Update()
    {
        Animator chest = GetComponent<Animator>();
        // The flags are read every frame, so the button follows them with at most one frame's
        // delay. The Animator has to be on this same object.
        claimButton.SetActive(chest.GetBool("MoneyRewardUp") || chest.GetBool("PartRewardUp"));
    }
}
