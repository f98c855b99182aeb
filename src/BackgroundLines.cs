using UnityEngine;

/// <summary>
/// One background line segment, from its position up to its height.
/// </summary>
public class BackgroundLines : MonoBehaviour {

    [SerializeField]
    private float height;

    public float EndPosition {
        get {
            return transform.position.y + height;
        }
    }
}
