/*
 * Checks scene.CloudSave. The constructor gives Initialize a callback that decodes the loaded
 * bytes as UTF-8 into loaded, so a null loaded means no data was handed on. Saves come back only
 * while logged in, and Delete clears the slot without stopping later saves.
 */
using System.Text;
using Xunit;

public class CloudSaveTests : SceneTest {

    private string loaded;

    public CloudSaveTests() {
        scene.CloudSave.Initialize((data) => loaded = Encoding.UTF8.GetString(data));
    }

    private void Save(string text) {
        scene.CloudSave.Save(Encoding.UTF8.GetBytes(text));
    }

    [Fact]
    public void ASaveIsLoadedBackThoughLoadIsAskedBeforeTheSaveSlotOpens() {
        LogIn();
        Save("hello");
        scene.CloudSave.Load();
        // Load completes a frame later, so the wait is needed before loaded is checked.
        Scene.Wait(Scene.FRAME);
        Assert.Equal("hello", loaded);
    }

    [Fact]
    public void LoadWhileSignedOutHandsNothingOn() {
        Save("hello");
        scene.CloudSave.Load();
        Assert.Null(loaded);
    }

    [Fact]
    public void AfterDeleteLoadHandsNothingOnAndSaveStillSaves() {
        LogIn();
        Save("hello");
        scene.CloudSave.Delete();
        scene.CloudSave.Load();
        Scene.Wait(Scene.FRAME);
        Assert.Null(loaded);
        Save("again");
        scene.CloudSave.Load();
        Scene.Wait(Scene.FRAME);
        Assert.Equal("again", loaded);
    }
}
