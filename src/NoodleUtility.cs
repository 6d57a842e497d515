using UnityEngine;

/// <summary>
/// The geometry NoodlePhysic swings its chains with.
/// </summary>
public static class NoodleUtility
{
    public static Vector3 GetCenterPoint(Vector3 a, Vector3 b) => (a + b) * 0.5f;

    public static Vector3 GetCenterPoint(Rigidbody head, Rigidbody left, Rigidbody right)
        => (head.position + left.position + right.position) / 3f;

    /// <summary>
    /// The signed angle between the segments head-left and head-right, around the noodle's forward.
    /// </summary>
    public static void CalculateAngleBetweenTwoSegments(NoodlePhysic noodlePhysic, Rigidbody head, Rigidbody left, Rigidbody right, out float angle)
    {
        angle = Vector3.SignedAngle(left.position - head.position, right.position - head.position, noodlePhysic.transform.forward);
    }

    /// <summary>
    /// The point at distance lenght from center, turned by angle from the noodle's up.
    /// </summary>
    public static Vector3 SpheroRayCast(NoodlePhysic noodlePhysic, Vector3 center, float angle, float lenght)
        => center + Quaternion.AngleAxis(angle, noodlePhysic.transform.forward) * noodlePhysic.transform.up * lenght;

    /// <summary>
    /// The two opposite tangents at center, across the line to target; angleInEdge is that line's
    /// angle from up, in radians.
    /// </summary>
    public static (Vector3 tangent1, Vector3 tangent2) TrulyCalculatePerpTangent(Vector3 center, Vector3 target, Vector3 up, out float angleInEdge)
    {
        var direction = target - center;
        angleInEdge = Vector3.Angle(up, direction) * Mathf.Deg2Rad;
        var tangent = Vector3.Cross(direction, Vector3.Cross(up, direction)).normalized;
        return (tangent, -tangent);
    }

    public static Vector3 CalculatePointUsingVelocityAndDir(Vector3 direction, Vector3 point, float velocity)
        => point + direction * velocity;

    /// <summary>
    /// The opening of the chain at its head, 0 when the tails meet and 1 when they are opposite.
    /// </summary>
    public static float GetAngleForce(Rigidbody head, Vector3 right, Vector3 left)
        => Vector3.Angle(right - head.position, left - head.position) / 180f;
}
