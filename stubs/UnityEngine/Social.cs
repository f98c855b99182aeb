// Stand-in for Unity's social API: every call is handed to the active platform.
using System;

namespace UnityEngine {

    using UnityEngine.SocialPlatforms;

    public static class Social {

        /// <summary>
        /// Active is null until it is set, so every call throws before then. Unity starts with a
        /// default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser {
            get { return Active.localUser; }
        }

        public static void LoadAchievements(Action<IAchievement[]> callback) {
            Active.LoadAchievements(callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI() {
            Active.ShowAchievementsUI();
        }
    }
}

namespace UnityEngine.SocialPlatforms {

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }

    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }
}
