/*
 * Tracks one achievement through several tiers, each with a requirement and a money and gold prize
 * taken from parallel tables at index Tier - 1, so Tier counts from 1. Every method reads and
 * writes the one bound record. Progress is one running total that is never reset, so each new tier
 * is measured against everything gathered so far.
 */
using UnityEngine;

/// <summary>
/// An achievement whose targets and prizes come from one tier table each. State lives in the
/// shared AchievementClass record, so CheckForNewTiers must run first to bind tempObject.
/// </summary>
public abstract class TieredAchievement : AchievementTemplate
{
    [Header("Achievement Variables")]
    public int achievementID;

    /// <summary>
    /// Only a working copy; each method reloads it from Tier before use.
    /// </summary>
    int currentTier = 1;

    AchievementElements canvasElements;

    protected AchievementClass tempObject;

    /// <summary>
    /// MoneyTable and GoldTable are indexed like this table and must be at least as long, or the
    /// prize lookups go out of range.
    /// </summary>
    protected abstract int[] TierTable { get; }
    protected abstract int[] MoneyTable { get; }
    protected abstract int[] GoldTable { get; }
    protected abstract string Describe(int requirement);
    // Refreshes this achievement's own rows on the panel.
    protected abstract void UpdatePanel();

    #region Achievement Progress Update
    public override void UpdateAchievementProgress(int value)
    {
        currentTier = Tier;
        // Readiness is judged on the total after adding value: with TierTable {10, 50}, tier 1 and
        // 8 stored, adding 3 gives 10 <= 11, so it is ready.
        IsReady = TierTable[currentTier - 1] <= tempObject.achievementProgres + value;
        tempObject.achievementProgres += value;
        SaveLoadScript.Save();
    }
    #endregion

    #region Get Functions
    public override string GetAchievementDescription()
    {
        currentTier = Tier;
        return Describe(TierTable[currentTier - 1]);
    }

    public override string GetAchievementProgress()
    {
        if (IsCompleted == true)
        {
            return "Completed";
        }
        else
        {
            return tempObject.achievementProgres.ToString();
        }
    }

    public override string ReturnDollarPrize()
    {
        currentTier = Tier;
        return MoneyTable[currentTier - 1].ToString();
    }

    public override string ReturnGoldPrize()
    {
        currentTier = Tier;
        return GoldTable[currentTier - 1].ToString();
    }

    public override string ReturnAchievementTier()
    {
        return Tier + "/" + TierTable.Length;
    }
    #endregion

    #region Achievement Finish
    /// <summary>
    /// Pays the finished tier's prizes, then advances the tier or, on the last one, marks it
    /// completed.
    /// </summary>
    public override void ClaimAchievementPrize()
    {
        currentTier = Tier;

        DataStorage.current.totalCash += MoneyTable[currentTier - 1];
        DataStorage.current.totalGold += GoldTable[currentTier - 1];
        MainMenuScript.instance.UpdateCoins();

        if (currentTier < TierTable.Length)
        {
            currentTier++;
        }
        else
        {
            // On the last tier Tier keeps its value and IsReady stays true, the pair that
            // UpdateCanvasElements shows as completed.
            IsCompleted = true;
        }
        Tier = currentTier;
        // Rechecks readiness for the new tier against the unchanged total: claiming tier 1 of {10,
        // 50} with 12 stored leaves tier 2 not ready, as 50 > 12.
        UpdateAchievementProgress(0);

        UpdatePanel();

        AchievementPanelScript.instance.CheckForNewAchies();
    }
    #endregion

    #region IsReady/IsCompleted/Tier Value in database
    bool IsReady
    {
        get { return tempObject.isReady; }
        set { tempObject.isReady = value; }
    }

    bool IsCompleted
    {
        get { return tempObject.isCompleted; }
        set { tempObject.isCompleted = value; }
    }

    int Tier
    {
        get { return tempObject.achievementTier; }
        set { tempObject.achievementTier = value; }
    }
    #endregion

    #region Canvas Elements
    public override AchievementElements UpdateCanvasElements()
    {
        canvasElements.achievementDescription = GetAchievementDescription();
        canvasElements.achievementTier = ReturnAchievementTier();
        // In this branch the prize fields are not written, so they keep whatever the last call
        // set.
        if (IsReady == true && IsCompleted == true)
        {
            canvasElements.achievementProgress = "Completed";
            canvasElements.achievementIsCompleted = true;
            canvasElements.achievementIsReady = false;
        }
        else
        {
            canvasElements.achievementProgress = IsReady ? "Ready" : GetAchievementProgress();
            canvasElements.achievementMoneyPrize = ReturnDollarPrize();
            canvasElements.achievementGoldPrize = ReturnGoldPrize();
            canvasElements.achievementIsCompleted = false;
            canvasElements.achievementIsReady = IsReady;
        }
        return canvasElements;
    }
    #endregion

    #region New Achivement's Tiers Check
    public override void CheckForNewTiers()
    {
        // A record is added only when the list holds none equal to a new one with this ID; Find
        // then binds the first record whose ID matches.
        if (!DataStorage.current.listOfAchievements.Contains(new AchievementClass(achievementID)))
        {
            DataStorage.current.listOfAchievements.Add(new AchievementClass(achievementID));
        }

        tempObject = DataStorage.current.listOfAchievements.Find(ach => ach.achievementID == achievementID);

        // A completed achievement reopens only while its table holds a further tier, and the new
        // tier's requirement is checked against the progress already stored.
        if (IsCompleted == true && Tier < TierTable.Length)
        {
            Tier++;
            IsCompleted = false;
            UpdateAchievementProgress(0);
        }
    }
    #endregion
}
