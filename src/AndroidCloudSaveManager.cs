/*
 * Reads, writes or deletes one fixed Google Play Games saved-game slot. Each public request sets
 * the mode flags and opens the slot. The open callback receives those flags as they were at that
 * moment, then commits, deletes or reads the slot. Loaded bytes go to the callback held by the
 * base class.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class AndroidCloudSaveManager : PlatformCloudSaveManager {

    private const string FILE_NAME = "fernflower_save";

    private byte[] dataToSave;

    /// <summary>
    /// Saving is checked before deleting when the slot opens, so a Save after a Delete commits
    /// rather than deletes.
    /// </summary>
    private bool saving;
    private bool deleting;

    public AndroidCloudSaveManager(SaveGameLoaded saveGameLoadedAction) : base(saveGameLoadedAction) {

    }

    public override void Load() {
        saving = false;
        deleting = false;
        OpenSaveGame();
    }

    /// <summary>
    /// Only the flag is captured at open time, while the bytes are read from this field when the
    /// slot opens, so a second Save before then replaces the data of the first.
    /// </summary>
    public override void Save(byte[] data) {
        saving = true;
        dataToSave = data;
        OpenSaveGame();
    }

    public override void Delete() {
        saving = false;
        deleting = true;
        OpenSaveGame();
    }

    private void OpenSaveGame() {
        // Every operation opens the slot first; conflicts are resolved by keeping the save with
        // the longest playtime. The flags are taken now, so a later request can't change this one.
        bool saving = this.saving;
        bool deleting = this.deleting;
        Platform.SavedGame.OpenWithAutomaticConflictResolution(
            FILE_NAME,
            DataSource.ReadCacheOrNetwork,
            ConflictResolutionStrategy.UseLongestPlaytime,
            (status, metadata) => SaveGameOpened(status, metadata, saving, deleting)
        );
    }

    private void SaveGameOpened(SavedGameRequestStatus status, ISavedGameMetadata metadata, bool saving, bool deleting) {
        // On any failure the request ends with a warning, and no result reaches the caller.
        if (status != SavedGameRequestStatus.Success) {
            Debug.LogWarning("Error opening cloud save: " + status);
            return;
        }

        if (saving) {
            SavedGameMetadataUpdate updatedMetaData = new SavedGameMetadataUpdate.Builder().Build();
            Platform.SavedGame.CommitUpdate(metadata, updatedMetaData, dataToSave, SaveGameWritten);
        } else if (deleting) {
            // The delete result is not reported back to the caller.
            Platform.SavedGame.Delete(metadata);
        } else {
            Platform.SavedGame.ReadBinaryData(metadata, SaveGameDataLoaded);
        }
    }

    private void SaveGameWritten(SavedGameRequestStatus status, ISavedGameMetadata metadata) {
        if (status != SavedGameRequestStatus.Success) {
            Debug.LogWarning("Error saving game to cloud: " + status);
            return;
        }

        Debug.Log("Saved: " + metadata.Description);
    }

    private void SaveGameDataLoaded(SavedGameRequestStatus status, byte[] data) {
        if (status != SavedGameRequestStatus.Success) {
            Debug.LogWarning("Error reading cloud save: " + status);
            return;
        }
        // A successful read with no data means no save exists yet, and the loaded callback is not
        // called.
        if (data == null) {
            Debug.Log("No cloud save data");
            return;
        }

        saveGameLoadedAction(data);
    }


    /// <summary>
    /// The cast throws InvalidCastException if the active social platform is not a
    /// PlayGamesPlatform.
    /// </summary>
    private PlayGamesPlatform Platform {
        get {
            return (PlayGamesPlatform)Social.Active;
        }
    }
}
