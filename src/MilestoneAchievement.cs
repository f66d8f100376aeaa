/// <summary>
/// Tracks metres driven in won levels, in total or with one vehicle, or the number of levels
/// completed, chosen by type.
/// </summary>
public class MilestoneAchievement : TieredAchievement
{
    /// <summary>
    /// Chooses the table triple, the label and the panel refresh; levelsCompleted is also the
    /// default branch in each switch.
    /// </summary>
    public enum MilestoneAchievementType
    {
        totalDistance,
        vehicleDistance,
        levelsCompleted
    }
    public MilestoneAchievementType type;
    /// <summary>
    /// 1-based vehicle number of a vehicleDistance achievement; it indexes vehicleNames as
    /// vehicleID - 1.
    /// </summary>
    public int vehicleID;

    /// <summary>
    /// All vehicleDistance achievements get one table whatever their vehicleID; in this class only
    /// the label reads vehicleID.
    /// </summary>
    protected override int[] TierTable
    {
        get
        {
            switch (type)
            {
                case MilestoneAchievementType.totalDistance: return AchievementTiers.achievementTierTotalDistance;
                case MilestoneAchievementType.vehicleDistance: return AchievementTiers.achievementTierVehicleDistance;
                default: return AchievementTiers.achievementTierLevelsCompleted;
            }
        }
    }

    protected override int[] MoneyTable
    {
        get
        {
            switch (type)
            {
                case MilestoneAchievementType.totalDistance: return AchievementTiers.moneyPrizeTotalDistance;
                case MilestoneAchievementType.vehicleDistance: return AchievementTiers.moneyPrizeVehicleDistance;
                default: return AchievementTiers.moneyPrizeLevelsCompleted;
            }
        }
    }

    /// <summary>
    /// Gold for vehicleDistance tops out at 5 per tier, the smallest of the three types.
    /// </summary>
    protected override int[] GoldTable
    {
        get
        {
            switch (type)
            {
                case MilestoneAchievementType.totalDistance: return AchievementTiers.goldPrizeTotalDistance;
                case MilestoneAchievementType.vehicleDistance: return AchievementTiers.goldPrizeVehicleDistance;
                default: return AchievementTiers.goldPrizeLevelsCompleted;
            }
        }
    }

    /// <summary>
    /// vehicleDistance with vehicleID 3 and requirement 2000 yields "Drive 2000m with Monster
    /// Truck". vehicleID is read only in that branch, and outside 1 to 12 the array access throws
    /// IndexOutOfRangeException.
    /// </summary>
    protected override string Describe(int requirement)
    {
        switch (type)
        {
            // The requirement prints as a bare integer with m appended, e.g. "Drive 5000m".
            case MilestoneAchievementType.totalDistance: return "Drive " + requirement + "m";
            case MilestoneAchievementType.vehicleDistance: return "Drive " + requirement + "m with " + AchievementTiers.vehicleNames[vehicleID - 1];
            default: return "Complete " + requirement + " levels";
        }
    }

    /// <summary>
    /// Each type refreshes its own section of the achievement panel through the shared instance;
    /// the default case also catches values outside the enum.
    /// </summary>
    protected override void UpdatePanel()
    {
        switch (type)
        {
            case MilestoneAchievementType.totalDistance:
                AchievementPanelScript.instance.UpdateTotalDistanceAchievement();
                break;
            case MilestoneAchievementType.vehicleDistance:
                AchievementPanelScript.instance.UpdateVehicleBasedAchievements();
                break;
            default:
                AchievementPanelScript.instance.UpdateLevelsCompletedAchievement();
                break;
        }
    }
}
