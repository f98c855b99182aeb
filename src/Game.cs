/*
 * Awake copies the serialized profile and camera into static properties and creates Settings and
 * SocialManager, so these statics are null until the scene's first frame, when Initialized turns
 * true. State is static too, and its setter posts GameStateChanged on every assignment.
 */
using UnityEngine;
using Prime31.MessageKit;

/// <summary>
/// The scene's entry point: holds the profile, camera, settings and social manager for the other scripts.
/// </summary>
public class Game : MonoBehaviour {

    [SerializeField]
    private ProfileManager profile;
    [SerializeField]
    private CameraController cameraController;

    private static GameState state;

    private void Awake() {
        Profile = profile;
        Camera = cameraController;
        Settings = new Settings();
        Social = new SocialManager();
        Initialized = true;
    }

    public static void PrepareGame() {
        MessageKit.post(MessageType.PrepareGame);
        // PrepareGame is posted before State changes, so its observers still read the previous
        // state.
        State = GameState.Prepared;
    }

    public static ProfileManager Profile { get; private set; }

    public static CameraController Camera { get; private set; }

    public static Settings Settings { get; private set; }

    public static SocialManager Social { get; private set; }

    public static bool Initialized { get; private set; }

    public static GameState State {
        get {
            return state;
        }
        set {
            state = value;
            MessageKit<GameState>.post(MessageType.GameStateChanged, state);
        }
    }
}
