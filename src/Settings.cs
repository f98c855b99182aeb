/*
 * Holds the sound and character choices and announces changes through MessageKit: SoundEnabled
 * posts only when its value changes, while SelectedCharacter posts on every assignment, even of
 * the same index.
 */
using Prime31.MessageKit;

public class Settings {

    private bool soundEnabled = true;
    private int selectedCharacter;

    public bool SoundEnabled {
        get {
            return soundEnabled;
        }
        set {
            if (soundEnabled == value) {
                return;
            }
            soundEnabled = value;
            MessageKit<bool>.post(MessageType.SoundEnabledChanged, soundEnabled);
        }
    }

    public int SelectedCharacter {
        get {
            return selectedCharacter;
        }
        set {
            selectedCharacter = value;
            MessageKit<int>.post(MessageType.CharacterSelected, selectedCharacter);
        }
    }
}
