/*
 * Checks scene.Achievements. After a login, a finished round's report becomes percentage progress
 * on the social platform, and Reported reads that progress back by id. Logging in again marks
 * AchievementList entries as completed from what the platform holds. Entries already completed,
 * and progress of zero, are left out of the reports.
 */
using UnityEngine;
using Xunit;

public class AchievementsTests : SceneTest {

    [Fact]
    public void LoginMarksTheCompletedAchievements() {
        LogIn();
        // Twenty stars fill the stars goal; the percentage test below shows 4 stars as 20 percent.
        // Only the second LogIn reads the completed state back into the list.
        scene.Achievements.GameEndedHandler(new ProfileManager.RoundReport { stars = 20, flowers = 1 });
        LogIn();
        Assert.True(scene.AchievementList[0].Completed);
        Assert.False(scene.AchievementList[1].Completed);
    }

    [Fact]
    public void ShowAchievementsLogsInFirst() {
        string output = Output(scene.Achievements.ShowAchievements);
        Assert.True(Game.Social.LoggedIn);
        Assert.Contains("[play games] achievements:", output);
    }

    [Fact]
    public void RoundProgressIsReportedAsPercentages() {
        LogIn();
        scene.Achievements.GameEndedHandler(new ProfileManager.RoundReport { score = 100, stars = 4, flowers = 2 });
        // The 3 is the number of decimal places compared. 4 stars, 2 flowers and a score of 100
        // give 20, 40 and 20 percent, matching goals of 20, 5 and 500.
        Assert.Equal(20, Reported()["achievement_stars"], 3);
        Assert.Equal(40, Reported()["achievement_flowers"], 3);
        Assert.Equal(20, Reported()["achievement_score"], 3);
    }

    [Fact]
    public void AnUnknownCompletedIdIsSkippedAndTheOthersAreStillMarked() {
        LogIn();
        // An id missing from the list is reported as complete, so the login pass meets it and must
        // go past it to reach the flowers entry.
        Social.ReportProgress("unknown", 100, (success) => { });
        scene.Achievements.GameEndedHandler(new ProfileManager.RoundReport { flowers = 5 });
        LogIn();
        Assert.True(scene.AchievementList[1].Completed);
    }

    [Fact]
    public void NeitherCompletedAchievementsNorZeroProgressAreReported() {
        LogIn();
        scene.AchievementList[0].Completed = true;
        scene.Achievements.GameEndedHandler(new ProfileManager.RoundReport { score = 0, stars = 4, flowers = 2 });
        // Only flowers is reported, because the stars entry is already marked completed and a
        // score of 0 gives no progress.
        Assert.Equal(new[] { "achievement_flowers" }, Reported().Keys);
    }
}
