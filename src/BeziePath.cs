using UnityEngine;

/// <summary>
/// A Bezier curve through its control points, evaluated by repeated interpolation.
/// </summary>
public class BeziePath
{
    private readonly Vector3[] points;

    public BeziePath(params Vector3[] points)
    {
        this.points = points;
    }

    public Vector3 GetLastPoint() => points[points.Length - 1];

    public Vector3 GetPoint(float t)
    {
        var work = (Vector3[])points.Clone();
        for (int count = work.Length - 1; count > 0; count--)
            for (int i = 0; i < count; i++)
                work[i] = Vector3.Lerp(work[i], work[i + 1], t);
        return work[0];
    }

    /// <summary>
    /// Euler angles facing along the curve at t.
    /// </summary>
    public Vector3 GetPointAngle(float t, Vector3 up)
    {
        var direction = GetPoint(Mathf.Min(t + 0.01f, 1f)) - GetPoint(Mathf.Max(t - 0.01f, 0f));
        return Quaternion.LookRotation(direction, up).eulerAngles;
    }
}
