/*
 * Tracks an achievement for time spent driving, in tiers. Tier requirements are given in minutes,
 * while the stored running total is compared at sixty units per minute, so it counts seconds.
 * CheckForNewTiers binds tempObject to the stored AchievementClass record for achievementID and
 * must run first. UpdateAchievementProgress adds elapsed time and sets the ready flag, and
 * ClaimAchievementPrize pays the tier's dollar and gold prizes from the time tables and advances
 * the tier. UpdateCanvasElements assembles the display strings and converts the total back to
 * minutes.
 */
using UnityEngine;

public class TimeSpentDrivingAchievement : AchievementTemplate
{
    // Achievement update values
    [Header("Achievement Variables")]
    public int achievementID;

    // General achievement info
    string description;
    string progress;

    // Achievement related variables
    int currentTierRequirements; // How many mins in the run is required to get to next tier, taken from current achievement Tier

    int storedData;              // Time spent in game, stored in database for further count. Beginning value is from the database SaveClass (database)
    /// <summary>
    /// Overwritten from Tier before each use; tables are read at currentTier - 1.
    /// </summary>
    int currentTier = 1;


    AchievementElements canvasElements;

    /// <summary>
    /// Bound by CheckForNewTiers; every other method reads the record through it.
    /// </summary>
    AchievementClass tempObject;

    #region Achievement Progress Update
    public override void UpdateAchievementProgress(int value)
    {
        storedData = tempObject.achievementProgres;
        currentTier = Tier;
        // The requirement is in minutes while the total is in seconds, hence the factor of 60.
        // Example: requirement 5 becomes 300, and stored 290 plus value 15 is 305, so IsReady is
        // set and 305 is saved.
        currentTierRequirements = AchievementTiers.achievementTierTimeSpentDriving[currentTier - 1];

        if (currentTierRequirements * 60 <= storedData + value)
        {
            IsReady = true;
            storedData += value;
            tempObject.achievementProgres = storedData;
            SaveLoadScript.Save();
        }
        else
        {
            // Both branches store and save the new total, so a call with 0 just rechecks
            // readiness.
            IsReady = false;
            storedData += value;
            tempObject.achievementProgres = storedData;
            SaveLoadScript.Save();
        }
    }
    #endregion

    #region Get Functions
    public override string GetAchievementDescription()
    {
        currentTier = Tier;
        currentTierRequirements = AchievementTiers.achievementTierTimeSpentDriving[currentTier - 1];
        // Example: a requirement of 5 gives "Spend 5 minutes on the run".
        description = "Spend " + currentTierRequirements + " minutes on the run";
        return description;
    }

    public override string GetAchievementProgress()
    {
        if (IsCompleted == true)
        {
            return "Completed";
        }
        else {
            // Float division keeps the fraction: a total of 305 gives 5.083…, formatted as
            // "5.08min".
            return ((float)tempObject.achievementProgres / 60).ToString("0.00") + "min";
        }
    }

    public override string ReturnDollarPrize()
    {
        currentTier = Tier;
        return AchievementTiers.moneyPrizeTimeSpentDriving[currentTier - 1].ToString();
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;
        return AchievementTiers.goldPrizeTimeSpentDriving[currentTier - 1].ToString();
    }
    #endregion
    #region Achievement Finish

    public override void ClaimAchievementPrize()
    {
        currentTier = Tier;

        // Prizes of the claimed tier, read before the tier advances.
        int dollars = AchievementTiers.moneyPrizeTimeSpentDriving[currentTier - 1];
        int gold = AchievementTiers.goldPrizeTimeSpentDriving[currentTier - 1];
        DataStorage.current.totalCash += dollars;
        DataStorage.current.totalGold += gold;
        MainMenuScript.instance.UpdateCoins();

        // At the last tier nothing advances; IsCompleted is set instead.
        if (currentTier < AchievementTiers.achievementTierTimeSpentDriving.Length)
        {
            currentTier++;
        }
        else
        {
            IsCompleted = true;
        }
        Tier = currentTier;
        // Runs after Tier is written, so readiness is rechecked against the new tier's requirement
        // with no time added.
        UpdateAchievementProgress(0);

        AchievementPanelScript.instance.UpdateTimeSpentDrivingAchievement();

        AchievementPanelScript.instance.CheckForNewAchies();
    }
    #endregion
    #region IsReady/IsCompleted/Tier Value in database
    bool IsReady
    {
        get
        {
            return tempObject.isReady;
        }
        set
        {
            tempObject.isReady = value;
        }
    }
    bool IsCompleted
    {
        get
        {
            return tempObject.isCompleted;
        }
        set
        {
            tempObject.isCompleted = value;
        }
    }

    public override string ReturnAchievementTier()
    {
        return Tier + "/" + AchievementTiers.achievementTierTimeSpentDriving.Length;
    }

    int Tier
    {
        get
        {
            return tempObject.achievementTier;
        }
        set
        {
            tempObject.achievementTier = value;
        }
    }
    #endregion

    #region Canvas Elements
    public override AchievementElements UpdateCanvasElements()
    {
        // Exactly one inner branch runs; a completed entry keeps the prize strings from an earlier
        // call.
        if (IsReady == true)
        {
            if (IsCompleted == false)
            {
                canvasElements.achievementProgress = "Ready";
                canvasElements.achievementDescription = GetAchievementDescription();
                canvasElements.achievementTier = ReturnAchievementTier();
                canvasElements.achievementMoneyPrize = ReturnDollarPrize();
                canvasElements.achievementGoldPrize = ReturnGoldPrize();
                canvasElements.achievementIsCompleted = false;
                canvasElements.achievementIsReady = true;
            }
            if (IsCompleted == true)
            {
                canvasElements.achievementProgress = "Completed";
                canvasElements.achievementDescription = GetAchievementDescription();
                canvasElements.achievementTier = ReturnAchievementTier();
                canvasElements.achievementIsCompleted = true;
                canvasElements.achievementIsReady = false;
            }

        }
        else
        {
            canvasElements.achievementProgress = GetAchievementProgress();
            canvasElements.achievementDescription = GetAchievementDescription();
            canvasElements.achievementTier = ReturnAchievementTier();
            canvasElements.achievementMoneyPrize = ReturnDollarPrize();
            canvasElements.achievementGoldPrize = ReturnGoldPrize();
            canvasElements.achievementIsCompleted = false;
            canvasElements.achievementIsReady = false;

        }

        return canvasElements;

    }
    #endregion
    #region New Achivement's Tiers Check

    /// <summary>
    /// Regular checking for achivement tier requirements and further character prize.
    /// </summary>

    public override void CheckForNewTiers()
    {
        // Creates a record when Contains, which compares by AchievementClass equality, finds none;
        // Find then binds the first record with this ID.
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        // If achievement was claimed, raise tier by 1 and unlock IsCompleted state, allowing progress variable to reset and count to new tier.
        if (IsCompleted == true)
        {
            // Advances a completed achievement only while a further tier exists, and checks the
            // new tier's requirement against the progress already stored.
            if (Tier < AchievementTiers.achievementTierTimeSpentDriving.Length)
            {
                Tier++;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
        }
    }
    #endregion
}
