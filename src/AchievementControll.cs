/*
 * Routes gameplay progress numbers to the matching achievement template, and on start asks every
 * configured template to check for newly reached tiers. One instance is kept in a static field and
 * survives scene loads, so other code reaches it through that field. Each Update method picks one
 * template, either a single field or an array slot chosen by an ID or an enum type. It then passes
 * the number on unchanged to UpdateAchievementProgress. The array slot order set in the Inspector
 * must match the ID and type mapping used here.
 */
using UnityEngine;
public class AchievementControll : MonoBehaviour
{
    /// <summary>
    /// Shared access point for callers; null until the first instance runs Start.
    /// </summary>
    public static AchievementControll instance;
    [Header("Vehicle Distance Achievements")]
    public AchievementTemplate[] distanceAchievementsVehicleBased;

    [Header("Total Distance Achievement")]
    public AchievementTemplate distanceAchievementTotal;

    [Header("Stars Collected Achievements")]
    public AchievementTemplate[] starsCollectedAchievements;

    [Header("Levels Completed Achievement")]
    public AchievementTemplate levelsCompletedAchievement;

    [Header("Money Achievements")]
    public AchievementTemplate[] moneyAchievements;


    [Header("Unlock Achievements")]
    public AchievementTemplate[] unlocksAchievements;

    [Header("Upgrades Achievements")]
    public AchievementTemplate[] upgradesAchievements;

    [Header("Performances Achievements")]
    public AchievementTemplate[] performancesAchievements;

    [Header("Time Spent Achievement")]
    public AchievementTemplate timeSpentAchievement;


    // Start is called before the first frame update
    void Start()
    {
        // Only the first instance to start is kept, and DontDestroyOnLoad keeps it alive across
        // scene changes; any later duplicate has its GameObject destroyed at once.
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }
        else
        {
            // is not first time
            DestroyImmediate(gameObject);
        }
        
        // Runs at startup so that each template rechecks its tiers.
        CheckForNewUpdates();
        
    }

    public void UpdateTotalDistancePassed(int distance)
    {
        distanceAchievementTotal.UpdateAchievementProgress(distance);
    }

    public void UpdateDistancePassedForSpecificVehicle(int distance, int vehicleID)
    {
        // Vehicle IDs are 1-based, so vehicleID 1 uses slot 0 and vehicleID 3 uses slot 2. An ID
        // of 0, or one above the array length, throws IndexOutOfRangeException.
        distanceAchievementsVehicleBased[vehicleID - 1].UpdateAchievementProgress(distance);
    }

    public void UpdateStarsCollectedForSpeficicWorld(int stars, int worldID)
    {
        // World IDs are 1-based in the same way, so worldID 2 updates
        // starsCollectedAchievements[1].
        starsCollectedAchievements[worldID - 1].UpdateAchievementProgress(stars);
    }

    public void UpdateLevelsCompletedAchievement(int levels)
    {
        levelsCompletedAchievement.UpdateAchievementProgress(levels);
    }

    public void UpdateMoneyRelatedAchievement(int amount, MoneyAchievement.MoneyAchievementType type)
    {
        // Slot 0 holds dollars collected; every other type goes to slot 1.
        if (type == MoneyAchievement.MoneyAchievementType.dollarsCollected)
        {
            moneyAchievements[0].UpdateAchievementProgress(amount);
        }
        else
        {
            moneyAchievements[1].UpdateAchievementProgress(amount);
        }
    }

    public void UpdateUnlocksAchievement(int number, UnlocksAchievement.UnlocksAchievementType type)
    {
        // Slot 0 holds vehicle unlocks and every other unlock type goes to slot 1, so the array
        // needs at least two entries.
        if (type == UnlocksAchievement.UnlocksAchievementType.unlockVehicle)
        {
            unlocksAchievements[0].UpdateAchievementProgress(number);
        }
        else
        {
            unlocksAchievements[1].UpdateAchievementProgress(number);
        }
    }

    public void UpdateUpgradesAchievement(int number, UpgradesAchievement.UpgradesAchievementType type)
    {
        // Slot 0 holds fully upgraded vehicles; every other type goes to slot 1.
        if (type == UpgradesAchievement.UpgradesAchievementType.fullyUpgraded)
        {
            upgradesAchievements[0].UpdateAchievementProgress(number);
        }
        else
        {
            upgradesAchievements[1].UpdateAchievementProgress(number);
        }
    }

    public void UpdatePerformancesAchievement(int number, InGamePerformancesAchievement.InGamePerformancesType type)
    {
        // Three slots in order: front flips at 0, back flips at 1, and any other performance type
        // at 2.
        if (type == InGamePerformancesAchievement.InGamePerformancesType.frontFlips)
        {
            performancesAchievements[0].UpdateAchievementProgress(number);
        }
        else if(type == InGamePerformancesAchievement.InGamePerformancesType.backFlips)
        {
            performancesAchievements[1].UpdateAchievementProgress(number);
        }
        else
        {
            performancesAchievements[2].UpdateAchievementProgress(number);
        }
    }

    public void UpdateTimeSpentDrivingAchievement(int seconds)
    {
        timeSpentAchievement.UpdateAchievementProgress(seconds);
    }

    /// <summary>
    /// Calls CheckForNewTiers on every single template and on each entry of every array. The arrays
    /// are walked by Length, so an empty array is skipped.
    /// </summary>
    public void CheckForNewUpdates()
    {
        distanceAchievementTotal.CheckForNewTiers();
        for(int i = 0; i < distanceAchievementsVehicleBased.Length; i++)
        {
            distanceAchievementsVehicleBased[i].CheckForNewTiers();
        }
        for(int i = 0; i < starsCollectedAchievements.Length; i++)
        {
            starsCollectedAchievements[i].CheckForNewTiers();
        }

        levelsCompletedAchievement.CheckForNewTiers();

        for(int i = 0; i < moneyAchievements.Length; i++)
        {
            moneyAchievements[i].CheckForNewTiers();
        }

        for(int i = 0; i < unlocksAchievements.Length; i++)
        {
            unlocksAchievements[i].CheckForNewTiers();
        }

        for(int i = 0; i < upgradesAchievements.Length; i++)
        {
            upgradesAchievements[i].CheckForNewTiers();
        }

        for(int i = 0; i < performancesAchievements.Length; i++)
        {
            performancesAchievements[i].CheckForNewTiers();
        }

        timeSpentAchievement.CheckForNewTiers();
       
    }


}
