/*
 * Tracks a money achievement in tiers, counting either dollars collected or dollars spent, with
 * tier requirements and prizes read from the AchievementTiers tables that the type field selects.
 * CheckForNewTiers must run first: it makes sure a stored AchievementClass record exists for
 * achievementID and binds tempObject to it. Each other method then reads or writes that record
 * through IsReady, IsCompleted and Tier. UpdateAchievementProgress adds to the record's running
 * total and sets the ready flag. ClaimAchievementPrize pays the current tier's prizes and moves
 * the tier on, and UpdateCanvasElements gathers the strings shown for the entry.
 */
using UnityEngine;

public class MoneyAchievement : AchievementTemplate
{
    public enum MoneyAchievementType
    {
        dollarsCollected,
        dollarsSpent
    }
    [Header("Achievement Variables")]
    public MoneyAchievementType type;
    /// <summary>
    /// Key of the stored record; CheckForNewTiers binds the first record in
    /// DataStorage.current.listOfAchievements with this ID.
    /// </summary>
    public int achievementID;

    string description;
    string progress;

    /// <summary>
    /// Requirement of the tier in use, looked up again from the table by each call that needs it.
    /// </summary>
    int currentTierRequirements;

    /// <summary>
    /// Working copy of the record's running total, reloaded from tempObject at the start of each
    /// update, so it carries nothing between calls.
    /// </summary>
    int storedData;
    /// <summary>
    /// Starts at 1 but is overwritten from Tier before each use; tiers are 1-based, so table
    /// lookups use currentTier - 1.
    /// </summary>
    int currentTier = 1;

    /// <summary>
    /// Reused by UpdateCanvasElements on every call, so any field a branch does not assign keeps
    /// its last value.
    /// </summary>
    AchievementElements canvasElements;

    /// <summary>
    /// Stored record for this achievement; only CheckForNewTiers assigns it, so that method has to
    /// run before any other here.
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
        // Progress is cumulative across tiers and is never reset here, so each tier's requirement
        // is compared with the whole running total. Example: requirement 500, stored 450 and value
        // 100 give 550 ≥ 500, so IsReady becomes true and 550 is saved.
        storedData = tempObject.achievementProgres;
        currentTier = Tier;

        if (type == MoneyAchievementType.dollarsCollected)
        {
            currentTierRequirements = AchievementTiers.achievementTierDollarsCollected[currentTier - 1];
            if (currentTierRequirements <= storedData + value)
            {
                IsReady = true;
                storedData += value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
            else
            {
                // Both branches add value and save, and differ only in the ready flag, so a call
                // with 0 just rechecks readiness against the current tier.
                IsReady = false;
                storedData += value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
        }
        else if (type == MoneyAchievementType.dollarsSpent)
        {
            // Same steps as the collected branch, against the dollars-spent requirement table.
            currentTierRequirements = AchievementTiers.achievementTierDollarsSpent[currentTier - 1];
            if (currentTierRequirements <= storedData + value)
            {
                IsReady = true;
                storedData += value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
            else
            {
                IsReady = false;
                storedData += value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
        }
    }
    #endregion
    #region Get Functions
    public override string GetAchievementDescription()
    {
        if(type == MoneyAchievementType.dollarsCollected)
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierDollarsCollected[currentTier - 1];
            // Example: a requirement of 500 yields "Collect 500$ in game".
            description = "Collect " + currentTierRequirements + "$ in game";
            return description;
        }
        else
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierDollarsSpent[currentTier - 1];
            description = "Spend " + currentTierRequirements + "$ on upgrades";
            return description;
        }
    }

    public override string GetAchievementProgress()
    {
        // A completed entry hides the number; otherwise the raw running total is shown with a
        // dollar sign, such as "550$".
        if (IsCompleted == true)
        {
            return "Completed";
        }
        else {
            return tempObject.achievementProgres.ToString() + "$";
        }
    }

    public override string ReturnDollarPrize()
    {
        // Prizes are read for the tier now stored, so after a claim advances the tier these return
        // the next tier's prizes.
        currentTier = Tier;
        if (type == MoneyAchievementType.dollarsCollected)
        {
            return AchievementTiers.moneyPrizeDollarsCollected[currentTier - 1].ToString();
        }
        else {
            return AchievementTiers.moneyPrizeDollarsSpent[currentTier - 1].ToString();
        }
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;
        if (type == MoneyAchievementType.dollarsCollected)
        {
            return AchievementTiers.goldPrizeDollarsCollected[currentTier - 1].ToString();
        }
        else {
            return AchievementTiers.goldPrizeDollarsSpent[currentTier - 1].ToString();
        }
    }
    #endregion
    #region Achievement Finish

    public override void ClaimAchievementPrize()
    {
        // The prizes of the tier being claimed are looked up before the tier changes, so these
        // lookups must stay above the increment.
        currentTier = Tier;

        int dollars;
        int gold;

        if (type == MoneyAchievementType.dollarsCollected)
        {
            dollars = AchievementTiers.moneyPrizeDollarsCollected[currentTier - 1];
            gold = AchievementTiers.goldPrizeDollarsCollected[currentTier - 1];
            DataStorage.current.totalCash += dollars;
            DataStorage.current.totalGold += gold;
            MainMenuScript.instance.UpdateCoins();

            // Example with a three-entry table: claiming tier 2 moves to tier 3, while claiming
            // tier 3 leaves the tier at 3 and sets IsCompleted.
            if (currentTier < AchievementTiers.achievementTierDollarsCollected.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            // Tier is written back before the progress call because that call reads it; adding 0
            // only rechecks IsReady against the new requirement, so surplus progress can make the
            // next tier ready at once.
            Tier = currentTier;
            UpdateAchievementProgress(0);

            // Refreshes the panel's money entries; after either branch, CheckForNewAchies runs.
            AchievementPanelScript.instance.UpdateMoneyAchievements();

        }
        else
        {
            dollars = AchievementTiers.moneyPrizeDollarsSpent[currentTier - 1];
            gold = AchievementTiers.goldPrizeDollarsSpent[currentTier - 1];
            DataStorage.current.totalCash += dollars;
            DataStorage.current.totalGold += gold;
            MainMenuScript.instance.UpdateCoins();

            if (currentTier < AchievementTiers.achievementTierDollarsSpent.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            Tier = currentTier;
            UpdateAchievementProgress(0);

            AchievementPanelScript.instance.UpdateMoneyAchievements();

        }
        AchievementPanelScript.instance.CheckForNewAchies();
    }
    #endregion
    #region IsReady/IsCompleted/Tier Value in database
    /// <summary>
    /// These wrappers keep the flags and the tier in the stored record rather than in this
    /// component.
    /// </summary>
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
        if (type == MoneyAchievementType.dollarsCollected)
        {
            // Example: tier 2 of a five-entry table gives "2/5".
            return Tier + "/" + AchievementTiers.achievementTierDollarsCollected.Length;
        }
        else {
            return Tier + "/" + AchievementTiers.achievementTierDollarsSpent.Length;
        }
    }

    /// <summary>
    /// 1-based tier held on the record; every table index subtracts one from it.
    /// </summary>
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
        // Exactly one inner branch runs, since neither changes IsCompleted; a completed entry
        // keeps the prize strings from an earlier call.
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
            // When not ready, the progress string comes from GetAchievementProgress, which yields
            // "Completed" if IsCompleted is set and the running total otherwise.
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
        // Contains compares by AchievementClass equality; when it finds no match a fresh record is
        // added, and Find then returns the first record whose ID matches.
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        // If achievement was claimed, raise tier by 1 and unlock IsCompleted state, allowing progress variable to reset and count to new tier.
        if (IsCompleted == true)
        {
            // Each type checks its own table, and the new tier's requirement is checked against the
            // progress already stored.
            if (type == MoneyAchievementType.dollarsCollected && Tier < AchievementTiers.achievementTierDollarsCollected.Length)
            {
                Tier++;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
            else if (type == MoneyAchievementType.dollarsSpent && Tier < AchievementTiers.achievementTierDollarsSpent.Length)
            {
                Tier++;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
        }
    }
    #endregion
}
