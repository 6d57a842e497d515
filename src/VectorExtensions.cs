using UnityEngine;

public static class VectorExtensions
{
    /// <summary>
    /// Angle in degrees of the vector in the y-z plane, measured from forward toward up.
    /// </summary>
    public static float GetAngle(this Vector3 vector)
    {
        return Mathf.Atan2(vector.y, vector.z) * Mathf.Rad2Deg;
    }
}
