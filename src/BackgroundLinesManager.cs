/*
 * Keeps a short vertical chain of randomly chosen background-line prefabs under the camera. Each
 * new segment starts at the end position of the one before it. During physics updates the lowest
 * segment is destroyed once it falls below the camera view, and a new one is added on top. The
 * chain is rebuilt when a game is prepared, and scrolling pauses in states other than running,
 * prepared or killed.
 */
using System.Collections.Generic;
using Prime31.MessageKit;
using UnityEngine;

public class BackgroundLinesManager : MonoBehaviour {

    [SerializeField]
    private List<GameObject> backgroundLines;

    [SerializeField]
    private int maxNumLines = 3;

    /// <summary>
    /// Segments are ordered from bottom to top, so index 0 is always the oldest and the next to be
    /// removed.
    /// </summary>
    private List<BackgroundLines> currentLines;

    private int previousIndex;

    private bool active = true;

    private void Awake() {
        currentLines = new List<BackgroundLines>();
        MessageKit.addObserver(MessageType.PrepareGame, OnPrepareGame);
        MessageKit<GameState>.addObserver(MessageType.GameStateChanged, OnGameStateChanged);
    }

    private void OnDestroy() {
        MessageKit.removeObserver(MessageType.PrepareGame, OnPrepareGame);
        MessageKit<GameState>.removeObserver(MessageType.GameStateChanged, OnGameStateChanged);
        currentLines.Clear();
    }

    private void OnPrepareGame() {
        // Resetting to -1 lets the first new segment be any prefab.
        previousIndex = -1;
        RemoveAllLines();
        AddFirstLines();
    }

    public void ShowLines() {
        OnPrepareGame();
    }

    public void HideLines() {
        RemoveAllLines();
    }

    private void FixedUpdate() {
        if (!active) {
            return;
        }
        if (currentLines.Count == 0) {
            return;
        }
        // The camera's y minus its view height is used as the cut-off; when the lowest segment
        // ends below it, one segment is recycled.
        if (currentLines[0].EndPosition < Game.Camera.Rigidbody2D.position.y - Game.Camera.Size.Height) {
            AddNewLines();
            RemoveLastLines();
        }
    }

    private void AddFirstLines() {
        for (int i = 0; i < maxNumLines; i++) {
            AddNewLines();
        }
    }

    private void AddNewLines() {
        int linesIndex = -1;
        // With one prefab, the no-repeat loop below could never end, so index 0 is used directly.
        if (backgroundLines.Count == 1) {
            linesIndex = 0;
        } else {
            do {
                linesIndex = Random.Range(0, backgroundLines.Count);
            } while (linesIndex == previousIndex);
        }
        previousIndex = linesIndex;
        BackgroundLines lines = Instantiate(backgroundLines[linesIndex]).GetComponent<BackgroundLines>();
        // The first segment starts at y = 0; for example, with maxNumLines 3 the segments follow
        // one another end to start.
        float position = currentLines.Count == 0 ? 0f : currentLines[currentLines.Count - 1].EndPosition;
        lines.transform.position = lines.transform.position.SetY(position);
        currentLines.Add(lines);
    }

    private void RemoveLastLines() {
        Destroy(currentLines[0].gameObject);
        currentLines.RemoveAt(0);
    }

    private void RemoveAllLines() {
        for (int i = 0; i < currentLines.Count; i++) {
            Destroy(currentLines[i].gameObject);
        }
        currentLines.Clear();
    }

    private void OnGameStateChanged(GameState gameState) {
        active = gameState == GameState.Running || gameState == GameState.Prepared || gameState == GameState.Killed;
    }

    /// <summary>
    /// This returns the live list, so callers see segments being added and removed.
    /// </summary>
    public List<BackgroundLines> CurrentLines {
        get {
            return currentLines;
        }
    }
}
