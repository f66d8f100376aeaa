/*
 * Tests that drive the game through Play. In the first test, a level win raises the progress of
 * the total distance, first vehicle distance or levels-completed achievement, the panel row then
 * shows the tier and "Ready", and claiming it pays cash and gold, moves to the next tier and hides
 * the indicator. The second test checks that the achievement records stay at 27 with distinct IDs
 * after the app loses and regains focus and the menu loads again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    /// <summary>
    /// Finds the stored record by the template's ID. The cast needs every template passed in to be
    /// a TieredAchievement, and Find gives null if there is no match.
    /// </summary>
    static AchievementClass Record(AchievementTemplate template) =>
        DataStorage.current.listOfAchievements.Find(a => a.achievementID == ((TieredAchievement)template).achievementID);

    [Theory]
    [InlineData("total", 950, "totalDistanceClaimButton", "Drive 1000m", 500, 1)]
    [InlineData("vehicle", 450, "vehicleDistanceClaimButton1", "Drive 500m with Pickup", 300, 1)]
    [InlineData("levels", 4, "levelsCompletedClaimButton", "Complete 5 levels", 500, 1)]
    public void WinsFeedTheMilestoneAndItsClaimPays(string kind, int progressBefore, string claimButton, string description, int cash, int gold)
    {
        Play.NewDataFolder();
        Play.ToMenu();
        AchievementControll control = AchievementControll.instance;
        AchievementTemplate template = kind == "total" ? control.distanceAchievementTotal
            : kind == "vehicle" ? control.distanceAchievementsVehicleBased[0] : control.levelsCompletedAchievement;
        // Progress starts just short of the goal, so one win crosses it. For example, 950 plus 100
        // gives 1050 against "Drive 1000m", and 4 plus 1 gives 5 levels.
        Record(template).achievementProgres = progressBefore;
        Play.ToLevels();
        Play.WinLevel();
        Assert.Equal(progressBefore + (kind == "levels" ? 1 : 100), Record(template).achievementProgres);

        Play.Do("click HomeButton", "wait 3", "call MainMenuScript.ToggleAchievementButton");
        AchievementElements row = template.UpdateCanvasElements();
        Assert.Equal(description, row.achievementDescription);
        // The row shows tier "1/5" before the claim and "2/5" after it.
        Assert.Equal("1/5", row.achievementTier);
        Assert.Equal("Ready", row.achievementProgress);
        Assert.True(AchievementPanelScript.instance.achieIndicator.activeSelf);
        int cashBefore = DataStorage.current.totalCash;
        int goldBefore = DataStorage.current.totalGold;

        Play.Do("click " + claimButton);

        Assert.Equal(cashBefore + cash, DataStorage.current.totalCash);
        Assert.Equal(goldBefore + gold, DataStorage.current.totalGold);
        Assert.Equal(2, Record(template).achievementTier);
        Assert.Equal("2/5", template.ReturnAchievementTier());
        Assert.False(AchievementPanelScript.instance.achieIndicator.activeSelf);
        Play.NoErrors();
    }

    [Fact]
    public void EachAchievementKeepsOneRecordAcrossStarts()
    {
        Play.NewDataFolder();
        Play.ToMenu();
        int records = DataStorage.current.listOfAchievements.Count;
        // Losing and regaining focus, then loading the menu again, must not add duplicate records.
        Play.Do("focus false", "focus true");
        Play.ToMenu();

        Assert.Equal(27, records);
        Assert.Equal(records, DataStorage.current.listOfAchievements.Count);
        Assert.Equal(records, DataStorage.current.listOfAchievements.Select(a => a.achievementID).Distinct().Count());
    }
}
