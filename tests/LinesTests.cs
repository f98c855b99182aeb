/*
 * Checks scene.Lines. It keeps three BackgroundLines stacked upward, each starting where the one
 * below ends. Once the camera's Rigidbody2D is more than 10 units above the lowest set's end, that
 * set leaves and the former second set becomes the lowest. Recycling happens while the game is
 * running or killed but not while paused. Sets are compared by game object name, so no two sets in
 * a row come from the same prefab.
 */
using UnityEngine;
using Xunit;

public class LinesTests : SceneTest {

    private float LowestEnd {
        get { return scene.Lines.CurrentLines[0].EndPosition; }
    }

    private void MoveCamera(float y) {
        // The camera is moved through its Rigidbody2D, and a frame runs so that the lines' update
        // sees the new position.
        Game.Camera.Rigidbody2D.position = new Vector2(0f, y);
        Scene.Wait(Scene.FRAME);
    }

    [Fact]
    public void LinesAreStackedRecycledAndHidden() {
        Game.PrepareGame();
        Assert.Equal(3, scene.Lines.CurrentLines.Count);
        Assert.Equal(0f, scene.Lines.CurrentLines[0].transform.position.y);
        Assert.Equal(scene.Lines.CurrentLines[0].EndPosition, scene.Lines.CurrentLines[1].transform.position.y);
        BackgroundLines second = scene.Lines.CurrentLines[1];
        // At 10.1 past the lowest end the camera crosses the 10-unit margin, so the lowest set
        // leaves and the former second set becomes the lowest.
        MoveCamera(LowestEnd + 10.1f);
        Assert.Same(second, scene.Lines.CurrentLines[0]);
        Assert.Equal(3, scene.Lines.CurrentLines.Count);
        scene.Lines.HideLines();
        Assert.Empty(scene.Lines.CurrentLines);
    }

    [Fact]
    public void NoPrefabTwiceInARow() {
        scene.Lines.ShowLines();
        // Running is set so that recycling happens; the last test shows it does not happen while
        // paused.
        Game.State = GameState.Running;
        string previous = null;
        for (int i = 0; i < 30; i++) {
            BackgroundLines lowest = scene.Lines.CurrentLines[0];
            // Copies are named after their prefab plus (Clone), so equal names mean the same
            // prefab twice in a row.
            Assert.NotEqual(previous, lowest.gameObject.name);
            previous = lowest.gameObject.name;
            MoveCamera(LowestEnd + 10.1f);
        }
    }

    [Fact]
    public void NothingIsRecycledBeforeTheCameraIsACameraHeightPastTheLowestEnd() {
        scene.Lines.ShowLines();
        Game.State = GameState.Running;
        BackgroundLines lowest = scene.Lines.CurrentLines[0];
        // At 9.9 the camera stays under the 10-unit margin, so nothing moves.
        MoveCamera(LowestEnd + 9.9f);
        Assert.Same(lowest, scene.Lines.CurrentLines[0]);
    }

    [Fact]
    public void NoneIsRecycledWhilePausedButRecyclingGoesOnWhileKilled() {
        scene.Lines.ShowLines();
        BackgroundLines lowest = scene.Lines.CurrentLines[0];
        Game.State = GameState.Paused;
        MoveCamera(LowestEnd + 10.1f);
        Assert.Same(lowest, scene.Lines.CurrentLines[0]);
        // Switching to Killed while the camera is already past the margin is enough for the next
        // frame to recycle.
        Game.State = GameState.Killed;
        Scene.Wait(Scene.FRAME);
        Assert.NotSame(lowest, scene.Lines.CurrentLines[0]);
    }
}
