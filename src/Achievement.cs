using UnityEngine;

/// <summary>
/// One achievement: a target for one of the round's counts.
/// </summary>
public class Achievement : MonoBehaviour {

    public enum RoundCount {
        Score,
        Stars,
        Flowers,
    }

    [SerializeField]
    private string id;
    [SerializeField]
    private RoundCount count;
    [SerializeField]
    private int target;

    public string Id {
        get {
            return id;
        }
    }

    public bool Completed { get; set; }

    /// <summary>
    /// The round's count over the target, at most 1.
    /// </summary>
    public float Check(ProfileManager.RoundReport roundReport) {
        int value = count == RoundCount.Score ? roundReport.score : count == RoundCount.Stars ? roundReport.stars : roundReport.flowers;
        return Mathf.Min((float)value / target, 1f);
    }
}
