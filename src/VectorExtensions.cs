/*
 * Returns the given vector with y replaced; the caller's copy is unchanged.
 */
using UnityEngine;

public static class VectorExtensions
{
    public static Vector3 WithY(this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }
}
