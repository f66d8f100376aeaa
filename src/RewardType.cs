/// <summary>
/// Kind of a daily (D) or timed (T) reward; saved inside RewardClass.
/// </summary>
public enum RewardType
{
    MoneyD,
    MoneyT,
    GoldD,
    GoldT,
    PartD,
    PartT
}
