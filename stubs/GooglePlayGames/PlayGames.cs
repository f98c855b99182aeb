// Stand-in for the Play Games sign-in and cloud service: sign-in succeeds; achievements and saved games
// are kept in memory by the platform that Activate makes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames {

    public class PlayGamesPlatform : ISocialPlatform {

        private readonly LocalUser user = new LocalUser();
        private readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        private PlayGamesPlatform() {
            SavedGame = new SavedGameClient(user);
        }

        /// <summary>
        /// Makes a new platform the active one of Unity's social API.
        /// </summary>
        public static PlayGamesPlatform Activate() {
            // Each call makes a new platform with empty achievements and saves; the real Activate
            // sets and returns the single PlayGamesPlatform.Instance.
            PlayGamesPlatform platform = new PlayGamesPlatform();
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser {
            get { return user; }
        }

        public SavedGameClient SavedGame { get; private set; }

        public void LoadAchievements(Action<IAchievement[]> callback) {
            callback(user.authenticated ? achievements.Values.ToArray() : new IAchievement[0]);
        }

        /// <summary>
        /// Keeps each achievement's highest percentage; fails when signed out.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            if (user.authenticated) {
                if (!achievements.ContainsKey(achievementID) || achievements[achievementID].percentCompleted < progress) {
                    achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress, lastReportedDate = DateTime.Now };
                }
            }
            callback(user.authenticated);
        }

        /// <summary>
        /// Prints the stored achievements to the console; the real call opens the Play Games
        /// achievements screen.
        /// </summary>
        public void ShowAchievementsUI() {
            Console.WriteLine("[play games] achievements:");
            foreach (Achievement achievement in achievements.Values) {
                Console.WriteLine("[play games]   " + achievement.id + ": " + achievement.percentCompleted + "%" + (achievement.completed ? " (completed)" : ""));
            }
        }

        private class LocalUser : ILocalUser {

            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback) {
                // Signs in at once and always reports success; the real sign-in can show a prompt,
                // can fail, and answers later.
                authenticated = true;
                Console.WriteLine("[play games] signed in");
                callback(true);
            }
        }

        private class Achievement : IAchievement {

            public string id { get; set; }
            public double percentCompleted { get; set; }
            public DateTime lastReportedDate { get; set; }

            public bool completed {
                get { return percentCompleted >= 100; }
            }
        }
    }
}

namespace GooglePlayGames.BasicApi {

    public enum DataSource {
        ReadCacheOrNetwork
    }
}

namespace GooglePlayGames.BasicApi.SavedGame {

    public enum SavedGameRequestStatus {
        Success,
        AuthenticationError
    }

    public enum ConflictResolutionStrategy {
        UseLongestPlaytime
    }

    public interface ISavedGameMetadata {
        string Description { get; }
    }

    public class SavedGameMetadataUpdate {

        public class Builder {

            public SavedGameMetadataUpdate Build() {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    /// <summary>
    /// Saved games in memory by file name; opening a slot needs sign-in and, signed in, answers on the next frame.
    /// </summary>
    public class SavedGameClient {

        private readonly ILocalUser user;
        private readonly Dictionary<string, byte[]> slots = new Dictionary<string, byte[]>();

        internal SavedGameClient(ILocalUser user) {
            this.user = user;
        }

        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
            if (!user.authenticated) {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            PlayerLoop.callbacks.Add(() => callback(SavedGameRequestStatus.Success, new Metadata { Description = filename }));
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
            slots[metadata.Description] = updatedBinaryData;
            callback(SavedGameRequestStatus.Success, metadata);
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) {
            byte[] data;
            slots.TryGetValue(metadata.Description, out data);
            completedCallback(SavedGameRequestStatus.Success, data);
        }

        public void Delete(ISavedGameMetadata metadata) {
            slots.Remove(metadata.Description);
        }

        private class Metadata : ISavedGameMetadata {
            public string Description { get; set; }
        }
    }
}
