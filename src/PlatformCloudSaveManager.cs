/*
 * Defines the Load, Save and Delete requests that each platform's cloud save manager must provide.
 * It also stores the callback that receives loaded save bytes.
 */
using UnityEngine;

public abstract class PlatformCloudSaveManager {

    public delegate byte[] ResolveSaveGameConflicts(byte[][] datas);
    public delegate void SaveGameLoaded(byte[] data);

    protected SaveGameLoaded saveGameLoadedAction;

    public abstract void Load();

    public abstract void Save(byte[] data);

    public abstract void Delete();

    public PlatformCloudSaveManager(SaveGameLoaded saveGameLoadedAction) {
        this.saveGameLoadedAction = saveGameLoadedAction;
    }
}
