using UnityEngine;

public class ProfileManager : MonoBehaviour {

    [SerializeField]
    private PlayerCharacterInfo[] characters;

    public PlayerCharacterInfo GetCharacter(int index) {
        return characters[index];
    }

    /// <summary>
    /// The remove-ads purchase; this game has no purchase flow, so it stays false.
    /// </summary>
    public bool AdsRemoved { get; set; }

    /// <summary>
    /// What the player collected in one round.
    /// </summary>
    public class RoundReport {
        public int score;
        public int stars;
        public int flowers;
    }
}
