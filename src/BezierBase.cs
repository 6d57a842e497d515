using DG.Tweening;
using UnityEngine;

/// <summary>
/// Move object along bezier spline
/// </summary>
[System.Serializable]
public class BezierBase
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;

    /// <summary>
    /// Points sampled along the curve when it is followed step by step.
    /// </summary>
    public int sampleCount = 10;

    float t;

    /// <summary>
    /// Gets the point.
    /// </summary>
    /// <returns>The point.</returns>
    /// <param name="t">T. Value between 0 - 1</param>
    public Vector3 GetPoint(float t)
    {
        // This is the quadratic Bezier. For example, t = 0.5 gives 0.25*p0 + 0.5*p1 + 0.25*p2.
        return (((1 - t) * (1 - t)) * p0 + 2 * (1 - t) * t * p1 + t * t * p2);
    }

    /// <summary>
    /// Gets the point.
    /// </summary>
    /// <returns>The point.</returns>
    /// <param name="t">T. Value between 0 - 1</param>
    /// <param name="matrix">Matrix. Used for transform calc.</param>
    public Vector3 GetPoint(float t, Matrix4x4 matrix)
    {
        // The control points are transformed first, so the same curve can be drawn in an object's
        // local space.
        return (((1 - t) * (1 - t)) * matrix.MultiplyPoint(p0) + 2 * (1 - t) * t * matrix.MultiplyPoint(p1) + t * t * matrix.MultiplyPoint(p2));
    }


    /// <summary>
    /// Gets the start rotation.
    /// </summary>
    /// <returns>The start rotation.</returns>
    public Quaternion GetStartRotation()
    {
        // The start heading comes from a point 0.01 along the curve. If that point coincides with
        // p0, LookRotation gets a zero vector.
        var point = GetPoint(0.01f);
        point -= p0;
        point.Normalize();

        return Quaternion.LookRotation(point);
    }

    /// <summary>
    /// Gets the end rotation.
    /// </summary>
    /// <returns>The end rotation.</returns>
    public Quaternion GetEndRotation()
    {
        var point = GetPoint(0.99f);
        point = p2 - point;
        point.Normalize();

        return Quaternion.LookRotation(point);
    }

    /// <summary>
    /// Moves the object.
    /// </summary>
    /// <param name="transform">Transform.</param>
    /// <param name="duration">Duration.</param>
    public Tweener DoMoveFroward(Transform transform, float duration)
    {
        // Tweens the shared field t, so a backward tween continues from wherever the last tween
        // left t rather than from 1.
        var tw = DOTween.To(() => t, (s) => t = s, 1, duration);

        tw.onUpdate = delegate
        {
            Move(transform, t);
        };

        return tw;
    }

    private void Move(Transform transform, float t)
    {
        var point = GetPoint(t);

        //Rotation in next point
        var nextPoint = GetPoint(t + 0.01f);
        nextPoint -= point;
        nextPoint.Normalize();

        transform.position = point;
        transform.rotation = Quaternion.LookRotation(nextPoint);
    }

    /// <summary>
    /// Moves the object.
    /// </summary>
    /// <param name="transform">Transform.</param>
    /// <param name="duration">Duration.</param>
    public Tweener DoMoveBackward(Transform transform, float duration)
    {
        var tw = DOTween.To(() => t, (s) => t = s, 0, duration);

        tw.onUpdate = delegate
        {
            Move(transform, t);
        };

        return tw;
    }

    /// <summary>
    /// Draws bezier gizmos.
    /// </summary>
    /// <param name="matrix">Matrix. Used to calc transform</param>
    public void OnDrawGizmos(Matrix4x4 matrix)
    {
        // Ten straight segments approximate the curve, with endpoints at t = 0, 0.1, ..., 1.
        for (int i = 0; i < 10; i++)
        {
            var start = GetPoint(i / 10f, matrix);
            var end = GetPoint((i + 1f) / 10f, matrix);

            Gizmos.DrawLine(start, end);
        }
    }
}
