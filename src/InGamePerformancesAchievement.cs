/// <summary>
/// Tracks front flips, back flips or air times performed in won levels, chosen by type.
/// </summary>
public class InGamePerformancesAchievement : TieredAchievement
{
    /// <summary>
    /// Chooses which triple of tables and which label text this achievement uses.
    /// </summary>
    public enum InGamePerformancesType
    {
        frontFlips,
        backFlips,
        airTime
    }
    public InGamePerformancesType type;

    /// <summary>
    /// airTime falls to the default branch, as does any value outside the three named ones, so the
    /// air-time tables are the fallback.
    /// </summary>
    protected override int[] TierTable
    {
        get
        {
            switch (type)
            {
                case InGamePerformancesType.frontFlips: return AchievementTiers.achievementTierFrontFlips;
                case InGamePerformancesType.backFlips: return AchievementTiers.achievementTierBackFlips;
                default: return AchievementTiers.achievementTierAirTime;
            }
        }
    }

    /// <summary>
    /// Uses the same type mapping as TierTable, so the target and its prizes line up at one tier
    /// index.
    /// </summary>
    protected override int[] MoneyTable
    {
        get
        {
            switch (type)
            {
                case InGamePerformancesType.frontFlips: return AchievementTiers.moneyPrizeFrontFlips;
                case InGamePerformancesType.backFlips: return AchievementTiers.moneyPrizeBackFlips;
                default: return AchievementTiers.moneyPrizeAirTime;
            }
        }
    }

    protected override int[] GoldTable
    {
        get
        {
            switch (type)
            {
                case InGamePerformancesType.frontFlips: return AchievementTiers.goldPrizeFrontFlips;
                case InGamePerformancesType.backFlips: return AchievementTiers.goldPrizeBackFlips;
                default: return AchievementTiers.goldPrizeAirTime;
            }
        }
    }

    /// <summary>
    /// Builds the label from the tier requirement: backFlips with 20 gives "Perform 20 back flips",
    /// airTime with 10 gives "Get 10 air times".
    /// </summary>
    protected override string Describe(int requirement)
    {
        switch (type)
        {
            case InGamePerformancesType.frontFlips: return "Perform " + requirement + " flips";
            case InGamePerformancesType.backFlips: return "Perform " + requirement + " back flips";
            default: return "Get " + requirement + " air times";
        }
    }

    /// <summary>
    /// One panel refresh covers all three types, whereas milestone achievements call a separate
    /// refresh for each type.
    /// </summary>
    protected override void UpdatePanel()
    {
        AchievementPanelScript.instance.UpdateInGamePerformancesAchievements();
    }
}
