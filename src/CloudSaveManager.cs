/*
 * Forwards cloud save requests to an AndroidCloudSaveManager, which Initialize always creates
 * whatever the platform.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class CloudSaveManager : MonoBehaviour {

    private PlatformCloudSaveManager platformCloudSaveManager;

    public void Initialize(PlatformCloudSaveManager.SaveGameLoaded saveGameLoadedAction) {
        platformCloudSaveManager = new AndroidCloudSaveManager(saveGameLoadedAction);
    }

    public void Load() {
        Debug.Log("Loading cloud save - platform manager: " + platformCloudSaveManager);
        // Before Initialize runs, Load, Save and Delete do nothing.
        if (platformCloudSaveManager == null) {
            return;
        }
        platformCloudSaveManager.Load();
    }

    public void Save(byte[] data) {
        if (platformCloudSaveManager == null) {
            return;
        }
        platformCloudSaveManager.Save(data);
    }

    public void Delete() {
        if (platformCloudSaveManager == null) {
            return;
        }
        platformCloudSaveManager.Delete();
    }
}
