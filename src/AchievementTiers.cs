/// <summary>
/// Game data: world and vehicle names, the tier targets and prizes of every achievement, and the
/// stages of each bonus world. Tier tables are indexed by tier - 1.
/// </summary>
public static class AchievementTiers
{
    // Indexed by worldID - 1 and vehicleID - 1.
    public static string[] worldNames = { "Green Hills", "Sand Dunes", "Ice Land" };
    /// <summary>
    /// Twelve names, read as vehicleID - 1; the bonus-stage tables below pack vehicle numbers 1 to
    /// 12 into their values, four per world (1-4, 5-8, 9-12).
    /// </summary>
    public static string[] vehicleNames = { "Pickup", "Jeep", "Monster Truck", "Rally Car",
                                            "Dune Buggy", "Tractor", "Quad", "Big Truck",
                                            "Snowmobile", "Van", "Hummer", "Big Foot" };

    #region Money Achievements
    /// <summary>
    /// Each achievement has a triple of parallel arrays: target, money prize and gold prize at the
    /// same index. For example, tier 3 of dollars collected reads index 2: reach 500, earn 2000
    /// money and 3 gold.
    /// </summary>
    public static int[] achievementTierDollarsCollected = { 50, 200, 500, 1000, 2500 };
    public static int[] moneyPrizeDollarsCollected = { 500, 1000, 2000, 4000, 8000 };
    public static int[] goldPrizeDollarsCollected = { 1, 2, 3, 5, 10 };

    /// <summary>
    /// Five tiers like the collected triple; the target grows from 1000 to 100000 while gold goes
    /// 1, 2, 4, 6, 10.
    /// </summary>
    public static int[] achievementTierDollarsSpent = { 1000, 5000, 20000, 50000, 100000 };
    public static int[] moneyPrizeDollarsSpent = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeDollarsSpent = { 1, 2, 4, 6, 10 };
    #endregion

    #region Milestone Achievements
    /// <summary>
    /// Five tiers from 10 to 120 stars, each with its own money and gold prize.
    /// </summary>
    public static int[] achievementTierStarsCollected = { 10, 30, 60, 90, 120 };
    public static int[] moneyPrizeStarsCollected = { 1000, 2000, 4000, 8000, 16000 };
    public static int[] goldPrizeStarsCollected = { 2, 4, 6, 8, 10 };

    // Metres.
    public static int[] achievementTierTotalDistance = { 1000, 5000, 20000, 50000, 100000 };
    /// <summary>
    /// These money and gold values are the same as those for dollars spent, time driving, parts
    /// upgraded, both flips and air time, but each achievement keeps its own array.
    /// </summary>
    public static int[] moneyPrizeTotalDistance = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeTotalDistance = { 1, 2, 4, 6, 10 };

    /// <summary>
    /// Every vehicleDistance achievement uses this one table, so each vehicle is measured against
    /// the same 500 to 20000 metre targets.
    /// </summary>
    public static int[] achievementTierVehicleDistance = { 500, 2000, 5000, 10000, 20000 };
    public static int[] moneyPrizeVehicleDistance = { 300, 1000, 2000, 4000, 8000 };
    public static int[] goldPrizeVehicleDistance = { 1, 1, 2, 3, 5 };

    public static int[] achievementTierLevelsCompleted = { 5, 20, 50, 100, 150 };
    public static int[] moneyPrizeLevelsCompleted = { 500, 2000, 5000, 10000, 20000 };
    public static int[] goldPrizeLevelsCompleted = { 1, 3, 5, 8, 12 };
    #endregion

    #region Time Spent Driving Achievement
    // Minutes.
    public static int[] achievementTierTimeSpentDriving = { 5, 15, 30, 60, 120 };
    public static int[] moneyPrizeTimeSpentDriving = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeTimeSpentDriving = { 1, 2, 4, 6, 10 };
    #endregion

    #region Unlock Achievements
    /// <summary>
    /// Only two tiers, so tier numbers here run 1 to 2 and index 0 or 1; the targets are 3 and 9 of
    /// the twelve named vehicles.
    /// </summary>
    public static int[] achievementTierVehiclesUnlocked = { 3, 9 };
    public static int[] moneyPrizeVehiclesUnlocked = { 2000, 10000 };
    public static int[] goldPrizeVehiclesUnlocked = { 5, 20 };

    public static int[] achievementTierWorldsUnlocked = { 1, 2 };
    public static int[] moneyPrizeWorldsUnlocked = { 5000, 15000 };
    public static int[] goldPrizeWorldsUnlocked = { 10, 30 };
    #endregion

    #region Upgrades Achievements
    /// <summary>
    /// Vehicles upgraded pays the most money of any table here, up to 32000, with gold up to 30.
    /// </summary>
    public static int[] achievementTierVehiclesUpgraded = { 1, 2, 4, 8, 12 };
    public static int[] moneyPrizeVehiclesUpgraded = { 2000, 4000, 8000, 16000, 32000 };
    public static int[] goldPrizeVehiclesUpgraded = { 5, 10, 15, 20, 30 };

    public static int[] achievementTierPartsUpgraded = { 5, 20, 50, 100, 200 };
    public static int[] moneyPrizePartsUpgraded = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizePartsUpgraded = { 1, 2, 4, 6, 10 };
    #endregion

    #region In Game Performances Achievements
    /// <summary>
    /// Front flips, back flips and air time hold identical numbers in separate arrays.
    /// </summary>
    public static int[] achievementTierFrontFlips = { 5, 20, 50, 100, 200 };
    public static int[] moneyPrizeFrontFlips = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeFrontFlips = { 1, 2, 4, 6, 10 };

    public static int[] achievementTierBackFlips = { 5, 20, 50, 100, 200 };
    public static int[] moneyPrizeBackFlips = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeBackFlips = { 1, 2, 4, 6, 10 };

    public static int[] achievementTierAirTime = { 10, 30, 60, 100, 200 };
    public static int[] moneyPrizeAirTime = { 500, 1500, 3000, 6000, 12000 };
    public static int[] goldPrizeAirTime = { 1, 2, 4, 6, 10 };
    #endregion

    #region Bonus Levels
    // One entry per stage: 1 money, 2 gold, 3 part.
    public static int[] bonusCombination = { 1, 2, 1, 3, 1, 2, 1, 3, 1, 2, 1, 3, 1, 2, 1, 3, 1, 2, 1, 3 };

    // One entry per money, gold or part stage, in stage order. Parts pack vehicle * 100 + category * 10 + tier.
    public static int[] world1MoneyRewards = { 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 6000 };
    /// <summary>
    /// The pattern money, gold, money, part repeats five times across the 20 stages, giving 10
    /// money, 5 gold and 5 part stages to match these lengths. The sixth stage, the second gold
    /// one, takes world1GoldRewards[1] = 10.
    /// </summary>
    public static int[] world1GoldRewards = { 5, 10, 15, 20, 25 };
    /// <summary>
    /// By the packing above, 112 is vehicle 1, category 1, tier 2; it is awarded on the fourth
    /// stage, the first part stage.
    /// </summary>
    public static int[] world1PartRewards = { 112, 222, 332, 442, 113 };

    public static int[] world2MoneyRewards = { 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 12000 };
    public static int[] world2GoldRewards = { 10, 15, 20, 25, 30 };
    public static int[] world2PartRewards = { 512, 622, 732, 842, 513 };

    public static int[] world3MoneyRewards = { 3000, 4500, 6000, 7500, 9000, 10500, 12000, 13500, 15000, 18000 };
    public static int[] world3GoldRewards = { 15, 20, 25, 30, 35 };
    /// <summary>
    /// Vehicles 10 to 12 give four-digit values: 1022 = 10 * 100 + 2 * 10 + 2, so the vehicle is
    /// everything above the last two digits.
    /// </summary>
    public static int[] world3PartRewards = { 912, 1022, 1132, 1242, 913 };

    // Required vehicle * 100 + colour (1 to 6), and the required wheel, one per stage.
    public static int[] world1Colors = { 101, 201, 301, 401, 102, 202, 302, 402, 103, 203, 303, 403, 104, 204, 304, 404, 105, 205, 305, 405 };
    /// <summary>
    /// Each world cycles through its four vehicles, stepping the colour every fourth stage: 502 is
    /// vehicle 5 with colour 2 on the fifth stage.
    /// </summary>
    public static int[] world2Colors = { 501, 601, 701, 801, 502, 602, 702, 802, 503, 603, 703, 803, 504, 604, 704, 804, 505, 605, 705, 805 };
    public static int[] world3Colors = { 901, 1001, 1101, 1201, 902, 1002, 1102, 1202, 903, 1003, 1103, 1203, 904, 1004, 1104, 1204, 905, 1005, 1105, 1205 };

    /// <summary>
    /// One wheel per stage; the worlds use separate ranges 1-20, 41-60 and 81-100.
    /// </summary>
    public static int[] world1Wheels = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
    public static int[] world2Wheels = { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60 };
    public static int[] world3Wheels = { 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100 };

    /// <summary>
    /// bonusWorld is not read, so all worlds share one pattern; the static array itself is
    /// returned, so changing its entries changes it for every world.
    /// </summary>
    public static int[] ReturnBonusCombination(int bonusWorld)
    {
        return bonusCombination;
    }

    /// <summary>
    /// Any bonusWorld other than 1, 2 or 3 returns null rather than throwing.
    /// </summary>
    public static int[] ReturnMoneyRewards(int bonusWorld)
    {
        switch (bonusWorld)
        {
            case 1: return world1MoneyRewards;
            case 2: return world2MoneyRewards;
            case 3: return world3MoneyRewards;
            default: return null;
        }
    }

    public static int[] ReturnGoldRewards(int bonusWorld)
    {
        switch (bonusWorld)
        {
            case 1: return world1GoldRewards;
            case 2: return world2GoldRewards;
            case 3: return world3GoldRewards;
            default: return null;
        }
    }

    public static int[] ReturnPartRewards(int bonusWorld)
    {
        switch (bonusWorld)
        {
            case 1: return world1PartRewards;
            case 2: return world2PartRewards;
            case 3: return world3PartRewards;
            default: return null;
        }
    }

    /// <summary>
    /// The colour and wheel arrays hold 20 entries, one per stage, at the same index as
    /// bonusCombination.
    /// </summary>
    public static int[] ReturnColorsCombo(int bonusWorld)
    {
        switch (bonusWorld)
        {
            case 1: return world1Colors;
            case 2: return world2Colors;
            case 3: return world3Colors;
            default: return null;
        }
    }

    public static int[] ReturnWheelsCombo(int bonusWorld)
    {
        switch (bonusWorld)
        {
            case 1: return world1Wheels;
            case 2: return world2Wheels;
            case 3: return world3Wheels;
            default: return null;
        }
    }
    #endregion
}
