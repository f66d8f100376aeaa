/*
 * Tracks a tiered achievement for upgrades, with type choosing between the fully upgraded vehicles
 * tables and the upgraded parts tables. Tier, accumulated progress and the ready and completed
 * flags sit in an AchievementClass record bound to tempObject by CheckForNewTiers, which must
 * therefore run before anything else. Progress arrives through UpdateAchievementProgress,
 * ClaimAchievementPrize pays a ready tier and advances, and UpdateCanvasElements turns the state
 * into panel fields.
 */
using UnityEngine;

public class UpgradesAchievement : AchievementTemplate
{
    [Header("Achievement Variables")] 
    public UpgradesAchievementType type;
    public int achievementID;

    private string description;
    private string progress;

    /// <summary>
    /// The tier is 1-based and used as currentTier - 1 into every table; it is reloaded from Tier
    /// before each use.
    /// </summary>
    private int currentTier = 1;
    private int currentTierRequirements;
    private int storedData;
    private AchievementElements canvasElements;
    private AchievementClass tempObject;

    public enum UpgradesAchievementType { fullyUpgraded, partsUpgraded }

    /// <summary>
    /// Accumulates value into stored progress, saves each time, and recomputes IsReady against the
    /// current tier's requirement. Example: tier 1 reads entry 0; if it is 10, a stored 8 plus
    /// value 1 gives 9, which is not ready, and 9 is stored; a later value of 1 reaches 10 and sets
    /// ready. A value of 0 re-checks without adding.
    /// </summary>
    public override void UpdateAchievementProgress(int value)
    {
        storedData = tempObject.achievementProgres;
        currentTier = Tier;

        if (type == UpgradesAchievementType.fullyUpgraded)
        {
            // Tier must lie from 1 to the table length for this index to be valid.
            currentTierRequirements = AchievementTiers.achievementTierVehiclesUpgraded[currentTier - 1];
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
        else if (type == UpgradesAchievementType.partsUpgraded)
        {
            currentTierRequirements = AchievementTiers.achievementTierPartsUpgraded[currentTier - 1];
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
    /// Reads as "tier/count", e.g. "3/4"; every type other than fullyUpgraded uses the parts table.
    /// </summary>
    public override string ReturnAchievementTier()
    {
        if (type == UpgradesAchievementType.fullyUpgraded)
        {
            return Tier + "/" + AchievementTiers.achievementTierVehiclesUpgraded.Length;
        }
        else
        {
            return Tier + "/" + AchievementTiers.achievementTierPartsUpgraded.Length;
        }
    }

    /// <summary>
    /// The description quotes the current tier's requirement, e.g. "Upgrade 20 vehicle parts" when
    /// it is 20.
    /// </summary>
    public override string GetAchievementDescription()
    {
        if (type == UpgradesAchievementType.fullyUpgraded)
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierVehiclesUpgraded[currentTier - 1];
            description = "Fully upgrade  " + currentTierRequirements + " vehicles";
            return description;
        }
        else
        {
            currentTier = Tier;
            currentTierRequirements = AchievementTiers.achievementTierPartsUpgraded[currentTier - 1];
            description = "Upgrade " + currentTierRequirements + " vehicle parts";
            return description;
        }
    }

    /// <summary>
    /// Progress is the raw total, not compared with the requirement.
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
    /// These three properties read and write tempObject directly, so they see whatever record
    /// CheckForNewTiers last bound.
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
    /// The prize shown is the current tier's, from tables indexed like the requirements.
    /// </summary>
    public override string ReturnDollarPrize()
    {
        currentTier = Tier;

        if (type == UpgradesAchievementType.fullyUpgraded)
        {
            return AchievementTiers.moneyPrizeVehiclesUpgraded[currentTier - 1].ToString();
        }
        else
        {
            return AchievementTiers.moneyPrizePartsUpgraded[currentTier - 1].ToString();
        }
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;

        if (type == UpgradesAchievementType.fullyUpgraded)
        { 
            return AchievementTiers.goldPrizeVehiclesUpgraded[currentTier - 1].ToString();
        }
        else
        {
            return AchievementTiers.goldPrizePartsUpgraded[currentTier - 1].ToString();
        }
    }

    /// <summary>
    /// Pays the current tier's prize into the stored cash and gold, then either moves one tier up
    /// or, on the last tier, sets IsCompleted without changing Tier. Because progress carries over,
    /// a total that already covers the next requirement makes the achievement ready again straight
    /// away.
    /// </summary>
    public override void ClaimAchievementPrize()
    {
        currentTier = Tier;

        if (type == UpgradesAchievementType.fullyUpgraded)
        {
            int cashPrize = AchievementTiers.moneyPrizeVehiclesUpgraded[currentTier - 1];
            int goldPrize = AchievementTiers.goldPrizeVehiclesUpgraded[currentTier - 1];

            DataStorage.current.totalCash = DataStorage.current.totalCash + cashPrize;
            DataStorage.current.totalGold = DataStorage.current.totalGold + goldPrize;
            MainMenuScript.instance.UpdateCoins();


            // Example: with three tiers, claiming at tiers 1 and 2 advances, and claiming at tier
            // 3 completes.
            if (currentTier < AchievementTiers.achievementTierVehiclesUpgraded.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            Tier = currentTier;
            // Runs after the Tier write so readiness is judged for the new tier, and saves.
            UpdateAchievementProgress(0);
            AchievementPanelScript.instance.UpdateUpgradesAchievements();
        }
        else
        {
            int cashPrize = AchievementTiers.moneyPrizePartsUpgraded[currentTier - 1];
            int goldPrize = AchievementTiers.goldPrizePartsUpgraded[currentTier - 1];

            DataStorage.current.totalCash = DataStorage.current.totalCash + cashPrize;
            DataStorage.current.totalGold = DataStorage.current.totalGold + goldPrize;
            MainMenuScript.instance.UpdateCoins();

            if (currentTier < AchievementTiers.achievementTierPartsUpgraded.Length)
            {
                currentTier++;
            }
            else
            {
                IsCompleted = true;
            }
            Tier = currentTier;
            UpdateAchievementProgress(0);
            AchievementPanelScript.instance.UpdateUpgradesAchievements();
        }
        // Called after either branch's panel refresh.
        AchievementPanelScript.instance.CheckForNewAchies();
    }

    /// <summary>
    /// Three cases: ready and open shows "Ready" with claimable prizes; ready and completed shows
    /// "Completed" and skips the prize fields; anything else shows the count and prizes, and a
    /// completed achievement there still shows "Completed" through GetAchievementProgress.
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
    /// Makes sure DataStorage holds a record for achievementID, binds tempObject to the first one
    /// with that ID, and reopens a completed achievement if its type's table now lists more tiers.
    /// Example: completed at tier 2 of a now three-entry table becomes tier 3, open again, with
    /// readiness rechecked against stored progress.
    /// </summary>
    public override void CheckForNewTiers()
    {
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        if (IsCompleted)
        {
            // Each type checks its own table, and the new tier's requirement is checked against the
            // progress already stored.
            if (type == UpgradesAchievementType.partsUpgraded && Tier < AchievementTiers.achievementTierPartsUpgraded.Length)
            {
                Tier = Tier + 1;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
            else if (type == UpgradesAchievementType.fullyUpgraded && Tier < AchievementTiers.achievementTierVehiclesUpgraded.Length)
            {
                Tier = Tier + 1;
                IsCompleted = false;
                UpdateAchievementProgress(0);
            }
        }
    }
}
