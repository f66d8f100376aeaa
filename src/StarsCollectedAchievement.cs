/*
 * Tracks an achievement for stars collected in the world numbered worldSelected, in tiers, with
 * all requirements and prizes read from the stars tables in AchievementTiers at the 1-based Tier
 * minus one. CheckForNewTiers binds tempObject to the stored AchievementClass record for
 * achievementID and must run first. UpdateAchievementProgress adds to the record's running total
 * and sets the ready flag. ClaimAchievementPrize pays the tier's dollar and gold prizes and
 * advances the tier, and UpdateCanvasElements builds the display strings.
 */
using UnityEngine;

public class StarsCollectedAchievement : AchievementTemplate
{
    // Achievement update values
    [Header("Achievement Variables")]
    public int achievementID;
    /// <summary>
    /// 1-based world number; GetAchievementDescription reads worldNames[worldSelected - 1], so 0 or
    /// a number past the table's length falls outside it.
    /// </summary>
    public int worldSelected;

    // General achievement info
    string description;
    string progress;

    // Achievement related variables
    int currentTierRequirements; // How many stars are required to get to next tier, taken from current achievement Tier

    int storedData;              // Stars collected, stored in database for further count. Beginning value is from the database SaveClass (database)
    /// <summary>
    /// Overwritten from Tier before each use.
    /// </summary>
    int currentTier = 1;

    AchievementElements canvasElements;

    /// <summary>
    /// Record bound by CheckForNewTiers, which must run before any other method here.
    /// </summary>
    AchievementClass tempObject;

    #region Achievement Progress Update

    /// <summary>
    /// Update achievement progress using two values. First value is the database value, second is the value that character gathered.
    /// </summary>
    /// <param name="value">Character Data.</param>
    /// <returns>Updates achievement progress, sets proper achievement variables.</returns>

    public override void UpdateAchievementProgress(int value)
    {
        // Example: requirement 30, stored 25 and value 8 give 33 ≥ 30, so IsReady is set and 33 is
        // saved. Progress is never reset, so later tiers count from the whole total.
        storedData = tempObject.achievementProgres;
        currentTier = Tier;
        currentTierRequirements = AchievementTiers.achievementTierStarsCollected[currentTier - 1];

        if (currentTierRequirements <= storedData + value)
        {
            IsReady = true;
            storedData += value;
            tempObject.achievementProgres = storedData;
            SaveLoadScript.Save();
        }
        else
        {
            // Unlike the ready branch, this one also clears IsCompleted, so a total below the
            // current requirement always leaves the achievement neither ready nor completed.
            IsReady = false;
            IsCompleted = false;
            storedData += value;
            tempObject.achievementProgres = storedData;
            SaveLoadScript.Save();
        }
    }
    #endregion
    #region Get Functions
    public override string GetAchievementDescription()
    {
        string tempWorldName = AchievementTiers.worldNames[worldSelected - 1];
        currentTier = Tier;
        currentTierRequirements = AchievementTiers.achievementTierStarsCollected[currentTier - 1];
        // Example: a requirement of 30 gives "Collect 30 stars in " followed by the world's name
        // from the table.
        description = "Collect " + currentTierRequirements + " stars in " + tempWorldName;
        return description;
    }

    public override string GetAchievementProgress()
    {
        if (IsCompleted == true)
        {
            return "Completed";
        }
        else {
            // Unlike the money and time variants, the total is shown with no unit.
            return tempObject.achievementProgres.ToString();
        }
    }

    public override string ReturnDollarPrize()
    {
        currentTier = Tier;
        return AchievementTiers.moneyPrizeStarsCollected[currentTier - 1].ToString();
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;
        return AchievementTiers.goldPrizeStarsCollected[currentTier - 1].ToString();
    }
    #endregion
    #region Achievement Finish

    public override void ClaimAchievementPrize()
    {
        currentTier = Tier;

        // Prizes come from the tier being claimed and are read before the tier advances.
        int dollars = AchievementTiers.moneyPrizeStarsCollected[currentTier - 1];
        int gold = AchievementTiers.goldPrizeStarsCollected[currentTier - 1];
        DataStorage.current.totalCash += dollars;
        DataStorage.current.totalGold += gold;
        MainMenuScript.instance.UpdateCoins();

        // At the last tier the tier stays put and IsCompleted is set; otherwise the tier rises by
        // one.
        if (currentTier < AchievementTiers.achievementTierStarsCollected.Length)
        {
            currentTier++;
        }
        else
        {
            IsCompleted = true;
        }
        Tier = currentTier;
        // Tier is written first because the progress call reads it; adding 0 only rechecks
        // readiness for the new tier against the stored total.
        UpdateAchievementProgress(0);

        AchievementPanelScript.instance.UpdateStarsCollectedAchievements();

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

    /// <summary>
    /// Example: tier 3 of five gives "3/5".
    /// </summary>
    public override string ReturnAchievementTier()
    {
        return Tier + "/" + AchievementTiers.achievementTierStarsCollected.Length;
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
        // Adds a new record when Contains, which compares by AchievementClass equality, finds
        // none; Find then binds the first record with this ID.
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        // If achievement was claimed, raise tier by 1 and unlock IsCompleted state, allowing progress variable to reset and count to new tier.
        if (IsCompleted == true)
        {
            // Only advances while tiers remain, so a completed last tier stays completed here. The
            // new tier's requirement is checked against the progress already stored.
            if (Tier < AchievementTiers.achievementTierStarsCollected.Length)
            {
                Tier++;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
        }
    }
    #endregion
}
