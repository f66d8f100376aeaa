/*
 * Holds the whole saved game state in one serializable object: lists of worlds, vehicles, wheels,
 * levels, achievements, rewards and bonus levels, plus currency, settings, selections and timers.
 * DataStorage.current is the live instance, and SaveLoadScript writes it to disk and on load
 * replaces it with the read copy or a new one. VehicleClass adds its levels to
 * current.listOfLevels, so current must be set before vehicles are built.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
public class DataStorage
{
    /// <summary>
    /// Shared live instance: SaveLoadScript.Save serializes it and SaveLoadScript.Load assigns it.
    /// </summary>
    public static DataStorage current;

    public List<WorldClass> listOfWorlds = new List<WorldClass>();
    public List<VehicleClass> listOfVehicles = new List<VehicleClass>();
    public List<WheelsClass> listOfWheels = new List<WheelsClass>();
    public List<BonusPartsClass> listOfBonusParts = new List<BonusPartsClass>();
    public List<LevelClass> listOfLevels = new List<LevelClass>();
    public List<AchievementClass> listOfAchievements = new List<AchievementClass>();
    public List<RewardClass> listOfRewards = new List<RewardClass>();
    public List<BonusLevelClass> listOfBonusLevels = new List<BonusLevelClass>();

    public int levelsCompleted;
    public int totalCash;
    public int totalGold;

    public bool isSoundOn = true;
    public bool isMusicOn = true;

    public int vehicleSelected = 1;

    public int worldsUnlocked = 1;
    public int worldSelected = 1;
    public int levelSelected = 1;
    public int bonusWorldSelected = 1;

    public string gameMode = "Classic";

    public bool bonusLevelCleared;
    public bool claimReward;
    public bool canSetTimer;

    public int availableFuels = 10;

    public int restartCounter;

    public int hintID = 0;

    public int reminderTextID;

    public bool firstLoad = true;

    public BalloonPositionClass currentBalloonPosition;

    public int notificationID = 1;

    public int nextVehicleToUnlock = 2;

    /// <summary>
    /// These initializers read the clock when the object is built, so in a new game both timers
    /// equal the creation time and the reward timers fall 24 and 4 hours after it.
    /// </summary>
    public DateTime nextFuelTimer = DateTime.Now;
    public DateTime nextVehicleTimer = DateTime.Now;

    public DateTime nextDailyRewardTimer = System.DateTime.Now.AddHours(24);
    public DateTime nextTimeRewardTimer = System.DateTime.Now.AddHours(4);

    public bool dailyRewardCollected;
    public bool timeRewardCollected;

    public int totalDailyRewardsCollected;
    public int totalTimeRewardsCollected;

    public int totalMoneyRewardsCollectedDaily;
    public int totalGoldRewardsCollectedDaily;
    public int totalMoneyRewardsCollectedTime;
    public int totalGoldRewardsCollectedTime;

    public string sceneToLoad = "Main_Menu";

    /// <summary>
    /// Optional fields let older save files load; their values come from SetValuesOnDeserializing,
    /// and a new game starts with the same ones.
    /// </summary>
    [OptionalField(VersionAdded = 2)]
    public int vehicleNotificationID = 1;
    [OptionalField(VersionAdded = 2)]
    public int dailyNotificationID = 2;
    [OptionalField(VersionAdded = 2)]
    public int timedNotificationID = 3;
    [OptionalField(VersionAdded = 2)]
    public int refuelNotificationID = 4;

    [OptionalField(VersionAdded = 2)]
    public bool disablePopUps;

    /// <summary>
    /// A new game starts with world 1 and two reward entries, MoneyD and MoneyT, each with value 0
    /// and already marked claimed.
    /// </summary>
    public DataStorage()
    {
        listOfWorlds.Add(new WorldClass(1));
        listOfRewards.Add(new RewardClass(RewardType.MoneyD, 0, true));
        listOfRewards.Add(new RewardClass(RewardType.MoneyT, 0, true));
    }

    /// <summary>
    /// BinaryFormatter builds the object without running the constructor or field initializers, so
    /// without this hook an older save that lacks these fields would load with all four
    /// notification IDs at 0.
    /// </summary>
    [OnDeserializing]
    private void SetValuesOnDeserializing(StreamingContext context)
    {
        vehicleNotificationID = 1;
        dailyNotificationID = 2;
        timedNotificationID = 3;
        refuelNotificationID = 4;

        disablePopUps = false;
    }
}
