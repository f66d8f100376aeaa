/*
 * Keeps fixed per-world lookup tables as static int arrays, and three switch methods map a world
 * number from 1 to 12 to its row: four IDs, three timer values or six prices. Any other number
 * returns null, so callers must check before they index. Each method returns the shared static
 * array itself, so writing into a result changes the table for every later caller.
 */
using UnityEngine;

public class PlayerPrefs_Manager : MonoBehaviour
{
	public static int numberOfWorlds = 3;

	/// <summary>
	/// The rows run in consecutive blocks of four, so world n holds 4n-3 to 4n. For example, world
	/// 3 gives 9 to 12.
	/// </summary>
	public static int[] world1 = { 1, 2, 3, 4 };
	public static int[] world2 = { 5, 6, 7, 8 };
	public static int[] world3 = { 9, 10, 11, 12 };
	public static int[] world4 = { 13, 14, 15, 16 };
	public static int[] world5 = { 17, 18, 19, 20 };

	public static int[] world6 = { 21, 22, 23, 24 };
	public static int[] world7 = { 25, 26, 27, 28 };
	public static int[] world8 = { 29, 30, 31, 32 };
	public static int[] world9 = { 33, 34, 35, 36 };
	public static int[] world10 = { 37, 38, 39, 40 };

	public static int[] world11 = { 41, 42, 43, 44 };
	public static int[] world12 = { 45, 46, 47, 48 };

    /// <summary>
    /// The switch on combo means input outside 1 to 12 returns null instead of throwing an index
    /// error.
    /// </summary>
    public static int[] ReturnVehicleCombination(int combo)
    {
        switch (combo)
        {
            case 1: return world1;
            case 2: return world2;
            case 3: return world3;
            case 4: return world4;
            case 5: return world5;
            case 6: return world6;
            case 7: return world7;
            case 8: return world8;
            case 9: return world9;
            case 10: return world10;
            case 11: return world11;
            case 12: return world12;
            default: return null;
        }
    }

    /// <summary>
    /// Each row holds three rising values. Worlds 1 to 5 start at 4 and go up by 2 per world, and
    /// from world 6 on every row is 16, 20, 24.
    /// </summary>
    public static int[] world1Timers = { 4, 8, 12 };
    public static int[] world2Timers = { 6, 10, 14 };
    public static int[] world3Timers = { 8, 12, 16 };
    public static int[] world4Timers = { 10, 14, 18 };
    public static int[] world5Timers = { 12, 16, 20 };

    public static int[] world6Timers = { 16, 20, 24 };
    public static int[] world7Timers = { 16, 20, 24 };
    public static int[] world8Timers = { 16, 20, 24 };
    public static int[] world9Timers = { 16, 20, 24 };
    public static int[] world10Timers = { 16, 20, 24 };

    public static int[] world11Timers = { 16, 20, 24 };
    public static int[] world12Timers = { 16, 20, 24 };

    /// <summary>
    /// Worlds 6 to 12 return separate arrays with equal contents, so changing one row leaves the
    /// others as they are.
    /// </summary>
    public static int[] ReturnTimersForSpecificWorld(int world)
    {
        switch (world)
        {
            case 1: return world1Timers;
            case 2: return world2Timers;
            case 3: return world3Timers;
            case 4: return world4Timers;
            case 5: return world5Timers;
            case 6: return world6Timers;
            case 7: return world7Timers;
            case 8: return world8Timers;
            case 9: return world9Timers;
            case 10: return world10Timers;
            case 11: return world11Timers;
            case 12: return world12Timers;
            default: return null;
        }
    }

    /// <summary>
    /// Each row holds six entries: three large values that mostly rise by 5000, then three small
    /// ones that rise by 5. World 1, for example, is 10000, 15000, 20000 and then 20, 25, 30.
    /// </summary>
    public static int[] world1Prices = { 10000, 15000, 20000, 20, 25, 30 };
    public static int[] world2Prices = { 25000, 30000, 35000, 35, 40, 45 };
    public static int[] world3Prices = { 40000, 45000, 50000, 50, 55, 60 };
    public static int[] world4Prices = { 55000, 60000, 65000, 65, 70, 75 };
    public static int[] world5Prices = { 70000, 75000, 80000, 80, 85, 90 };

    public static int[] world6Prices = { 85000, 90000, 100000, 95, 100, 105 };
    public static int[] world7Prices = { 105000, 110000, 115000, 110, 115, 120 };
    public static int[] world8Prices = { 120000, 125000, 130000, 130, 135, 140 };
    public static int[] world9Prices = { 135000, 140000, 145000, 145, 150, 155 };
    public static int[] world10Prices = { 150000, 155000, 160000, 160, 165, 170 };

    public static int[] world11Prices = { 165000, 170000, 175000, 175, 180, 185 };
    public static int[] world12Prices = { 180000, 185000, 190000, 190, 195, 200 };

    public static int[] ReturnVehiclePricesPerWorld(int world)
    {
        switch (world)
        {
            case 1: return world1Prices;
            case 2: return world2Prices;
            case 3: return world3Prices;
            case 4: return world4Prices;
            case 5: return world5Prices;
            case 6: return world6Prices;
            case 7: return world7Prices;
            case 8: return world8Prices;
            case 9: return world9Prices;
            case 10: return world10Prices;
            case 11: return world11Prices;
            case 12: return world12Prices;
            default: return null;
        }
    }
}
