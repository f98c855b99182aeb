/*
 * Keeps each configured achievement's completion flag in step with the social platform and reports
 * new progress after each round. Awake indexes the inspector list by id. Once the player is logged
 * in, whether at Start or later through the login-changed message, the platform's completed
 * achievements are marked complete locally. GameEndedHandler then checks only the achievements not
 * yet marked complete.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using Prime31.MessageKit;

public class AchievementsController : MonoBehaviour {

    [SerializeField]
    private Achievement[] achievements;

    private Dictionary<string, Achievement> achievementsDictionary;

    /// <summary>
    /// A duplicate id in the inspector array overwrites the earlier entry, so the last one wins the
    /// lookup.
    /// </summary>
    private void Awake() {
        achievementsDictionary = new Dictionary<string, Achievement>();
        for (int i = 0; i < achievements.Length; i++) {
            achievementsDictionary[achievements[i].Id] = achievements[i];
        }
    }

    private void Start() {
        // Start covers a login that already happened before this object existed, and the observer
        // covers every later change.
        if (Game.Social.LoggedIn) {
            LoginChangedHandler(true);
        }
        MessageKit<bool>.addObserver(MessageType.LoggedInChanged, LoginChangedHandler);
    }

    private void LoginChangedHandler(bool loggedIn) {
        if (loggedIn) {
            Social.LoadAchievements(AchievementsLoaded);
        }
    }

    private void AchievementsLoaded(IAchievement[] achievements) {
        if (achievements.Length > 0) {
            Debug.Log("Got " + achievements.Length + " achievement instances");
            string myAchievements = "My achievements:\n";
            foreach (IAchievement achievement in achievements) {
                if (achievement.completed) {
                    // Ids the platform knows but the inspector list lacks are logged and skipped,
                    // so they also drop out of the printed summary.
                    if (!achievementsDictionary.ContainsKey(achievement.id)) {
                        Debug.LogError("No achievement with id: " + achievement.id);
                        continue;
                    }
                    achievementsDictionary[achievement.id].Completed = true;
                }
                myAchievements += "\t" + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";
            }
            Debug.Log(myAchievements);
        } else {
            Debug.Log("No achievements returned");
        }
    }

    /// <summary>
    /// When logged out, this logs in first and runs again from LoginHandler; a failed login shows
    /// nothing.
    /// </summary>
    public void ShowAchievements() {
        if (!Game.Social.LoggedIn) {
            Game.Social.LogIn(LoginHandler);
            return;
        }
        Social.ShowAchievementsUI();
    }

    private void LoginHandler(bool success) {
        if (success) {
            ShowAchievements();
        }
    }

    public void GameEndedHandler(ProfileManager.RoundReport roundReport) {
        for (int i = 0; i < achievements.Length; i++) {
            if (achievements[i].Completed) {
                continue;
            }
            Achievement achievement = achievements[i];
            // Check returns progress as a fraction; for example, 0.4 is reported as 40 percent,
            // and zero or less is not reported at all.
            float normalizedProgress = achievement.Check(roundReport);
            if (normalizedProgress > 0f) {
                normalizedProgress *= 100f;
                // Each callback captures the achievement variable declared in the loop body, so it
                // logs the name of its own achievement.
                Social.ReportProgress(achievement.Id, normalizedProgress, (success) => {
                    if (success) {
                        Debug.Log("Reported achievement: " + achievement.gameObject.name + " (id: " + achievement.Id + ")");
                    } else {
                        Debug.Log("Error reporting achievement: " + achievement.gameObject.name + " (id: " + achievement.Id + ")");
                    }
                });
            }
        }
    }
}
