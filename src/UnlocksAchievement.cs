/*
 * Tracks a tiered achievement for unlocking vehicles or worlds, with type choosing the requirement
 * and prize tables. Its tier, accumulated progress and ready and completed flags live in an
 * AchievementClass record that CheckForNewTiers binds to tempObject, so that method must run
 * before any other member. UpdateAchievementProgress adds progress and marks the tier ready when
 * its requirement is met, ClaimAchievementPrize pays out and moves on, and UpdateCanvasElements
 * packs the state for the panel.
 */
using UnityEngine;

public class UnlocksAchievement : AchievementTemplate
{
    [Header("Achievement Variables")] 
    public UnlocksAchievementType type;
    public int achievementID;

    private string description;
    private string progress;

    /// <summary>
    /// Tiers are 1-based and tables are indexed with currentTier - 1; each method reloads this from
    /// Tier before reading it.
    /// </summary>
    private int currentTier = 1;
    private int currentTierRequirements;
    private int storedData;
    private AchievementElements canvasElements;
    private AchievementClass tempObject;

    public enum UnlocksAchievementType { unlockVehicle, unlockWorld }

    /// <summary>
    /// Adds value to the stored total, saves, and sets IsReady from whether the total reaches the
    /// current tier's requirement, so readiness can also return to false. Example: at tier 2 the
    /// requirement is table entry 1; if it is 4, a stored 3 plus value 1 gives 4 &lt;= 4, which is
    /// ready, and 4 is stored. Passing 0 only re-checks.
    /// </summary>
    public override void UpdateAchievementProgress(int value)
    {
        storedData = tempObject.achievementProgres;
        currentTier = Tier;

        if (type == UnlocksAchievementType.unlockVehicle)
        {
            currentTierRequirements = AchievementTiers.achievementTierVehiclesUnlocked[currentTier - 1];
            if (currentTierRequirements <= storedData + value)
            {
                IsReady = true;
                storedData = storedData + value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
            else
            {
                
                IsReady = false;
                storedData = storedData + value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
        }
        else if (type == UnlocksAchievementType.unlockWorld)
        {
            currentTierRequirements = AchievementTiers.achievementTierWorldsUnlocked[currentTier - 1];
            if (currentTierRequirements <= storedData + value)
            {
                IsReady = true;
                storedData = storedData + value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
            else
            {
                IsReady = false;
                storedData = storedData + value;
                tempObject.achievementProgres = storedData;
                SaveLoadScript.Save();
            }
        }
    }

    /// <summary>
    /// Formats the current tier over the tier count, e.g. "2/5" at tier 2 of five; any type other
    /// than unlockVehicle uses the worlds table.
    /// </summary>
    public override string ReturnAchievementTier()
    {
        if (type == UnlocksAchievementType.unlockVehicle)
        {
            return Tier + "/" + AchievementTiers.achievementTierVehiclesUnlocked.Length;
        }
        else
        {
            return Tier + "/" + AchievementTiers.achievementTierWorldsUnlocked.Length;
        }
    }

    /// <summary>
    /// The text comes from the current tier's requirement, e.g. "Unlock 3 new vehicles" when it is
    /// 3.
    /// </summary>
    public override string GetAchievementDescription()
    {
        if (type == UnlocksAchievementType.unlockVehicle)
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierVehiclesUnlocked[currentTier - 1];
            description = "Unlock " + currentTierRequirements + " new vehicles";
            return description;
        }
        else
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierWorldsUnlocked[currentTier - 1];
            description = "Unlock " + currentTierRequirements + " new worlds";
            return description;
        }
    }

    /// <summary>
    /// Shows the raw accumulated count rather than a fraction of the requirement.
    /// </summary>
    public override string GetAchievementProgress()
    {
        if (IsCompleted)
        {
            return "Completed";
        }
        else
        {
            return tempObject.achievementProgres.ToString();
        }
    }

    /// <summary>
    /// IsReady, IsCompleted and Tier pass straight through to tempObject, so they need
    /// CheckForNewTiers to have run.
    /// </summary>
    private bool IsReady
    {
        get { return tempObject.isReady; }
        set { tempObject.isReady = value; }
    }

    private bool IsCompleted
    {
        get { return tempObject.isCompleted; }
        set { tempObject.isCompleted = value; }
    }

    private int Tier
    {
        get { return tempObject.achievementTier; }
        set { tempObject.achievementTier = value; }
    }

    /// <summary>
    /// Prizes are for the current tier, indexed like the requirement tables.
    /// </summary>
    public override string ReturnDollarPrize()
    {
        currentTier = Tier;

        if (type == UnlocksAchievementType.unlockVehicle)
        {
            return AchievementTiers.moneyPrizeVehiclesUnlocked[currentTier - 1].ToString();
        }
        else
        {
            return AchievementTiers.moneyPrizeWorldsUnlocked[currentTier - 1].ToString();
        }
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;

        if (type == UnlocksAchievementType.unlockVehicle)
        {
            return AchievementTiers.goldPrizeVehiclesUnlocked[currentTier - 1].ToString();
        }
        else
        {
            return AchievementTiers.goldPrizeWorldsUnlocked[currentTier - 1].ToString();
        }
    }

    /// <summary>
    /// Pays the current tier's cash and gold into the stored totals, then advances one tier, or at
    /// the last tier marks the achievement completed and leaves the tier as it is. Progress is
    /// never reset, so the new tier is judged against the total already earned: with 5 stored and a
    /// next requirement of 5, it is ready again at once.
    /// </summary>
    public override void ClaimAchievementPrize()
    {
        currentTier = Tier;

        if (type == UnlocksAchievementType.unlockVehicle)
        {
            int cashPrize = AchievementTiers.moneyPrizeVehiclesUnlocked[currentTier - 1];
            int goldPrize = AchievementTiers.goldPrizeVehiclesUnlocked[currentTier - 1];

            DataStorage.current.totalCash = DataStorage.current.totalCash + cashPrize;
            DataStorage.current.totalGold = DataStorage.current.totalGold + goldPrize;
            MainMenuScript.instance.UpdateCoins();

            if (currentTier < AchievementTiers.achievementTierVehiclesUnlocked.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            Tier = currentTier;
            // Must follow the Tier write above, since it reads the new tier; it also saves the
            // record.
            UpdateAchievementProgress(0);
            AchievementPanelScript.instance.UpdateUnlockItemsAchievements();
        }
        else
        {
            int cashPrize = AchievementTiers.moneyPrizeWorldsUnlocked[currentTier - 1];
            int goldPrize = AchievementTiers.goldPrizeWorldsUnlocked[currentTier - 1];

            DataStorage.current.totalCash = DataStorage.current.totalCash + cashPrize;
            DataStorage.current.totalGold = DataStorage.current.totalGold + goldPrize;
            MainMenuScript.instance.UpdateCoins();

            if (currentTier < AchievementTiers.achievementTierWorldsUnlocked.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            Tier = currentTier;
            UpdateAchievementProgress(0);
            AchievementPanelScript.instance.UpdateUnlockItemsAchievements();
        }
        AchievementPanelScript.instance.CheckForNewAchies();
    }

    /// <summary>
    /// Ready and not completed shows "Ready" with the prizes to claim; ready and completed shows
    /// "Completed" and leaves the prize fields untouched; otherwise the progress count and prizes
    /// are shown. A completed but not ready achievement takes the last branch, where
    /// GetAchievementProgress still returns "Completed".
    /// </summary>
    public override AchievementElements UpdateCanvasElements()
    {
        if (IsReady)
        {
            if (!IsCompleted)
            {
                canvasElements.achievementProgress = "Ready";
                canvasElements.achievementDescription = GetAchievementDescription();
                canvasElements.achievementTier = ReturnAchievementTier();
                canvasElements.achievementMoneyPrize = ReturnDollarPrize();
                canvasElements.achievementGoldPrize = ReturnGoldPrize();
                canvasElements.achievementIsCompleted = false;
                canvasElements.achievementIsReady = true;
            }
            else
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

    /// <summary>
    /// Ensures a record for achievementID is in DataStorage, binds tempObject to it, and reopens a
    /// completed achievement whose table now has more tiers than its stored tier. Example:
    /// completed at tier 3 with a four-entry table becomes tier 4, not completed, with readiness
    /// recomputed from stored progress.
    /// </summary>
    public override void CheckForNewTiers()
    {
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        // Find returns the first entry with this ID.
        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        if (IsCompleted)
        {
            // Each type checks its own table, and the new tier's requirement is checked against the
            // progress already stored.
            if (type == UnlocksAchievementType.unlockVehicle && Tier < AchievementTiers.achievementTierVehiclesUnlocked.Length)
            {
                Tier = Tier + 1;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
            else if (type == UnlocksAchievementType.unlockWorld && Tier < AchievementTiers.achievementTierWorldsUnlocked.Length)
            {
                Tier = Tier + 1;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
        }
    }
}
