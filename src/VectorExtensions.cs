/*
 * Returns a copy of a Vector3 with only y replaced.
 */
using UnityEngine;

public static class VectorExtensions {

    public static Vector3 SetY(this Vector3 vector, float y) {
        vector.y = y;
        return vector;
    }
}
