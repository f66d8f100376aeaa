/// <summary>
/// What the achievements panel shows for one achievement: texts for the labels and the completed
/// and ready flags it branches on.
/// </summary>
public struct AchievementElements
{
    public string achievementDescription;
    public string achievementTier;
    public string achievementProgress;
    public string achievementMoneyPrize;
    public string achievementGoldPrize;
    public bool achievementIsCompleted;
    public bool achievementIsReady;
}
