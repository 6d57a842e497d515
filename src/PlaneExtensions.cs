using UnityEngine;

public static class PlaneExtensions
{
    /// <summary>
    /// How far the point has gone from the plane, as a vector along the plane's normal.
    /// </summary>
    public static Vector3 Release(this Plane plane, Vector3 point)
    {
        return point - plane.ClosestPointOnPlane(point);
    }
}
