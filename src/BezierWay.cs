/*
 * Moves followers along quadratic Bezier curves. FollowWay starts a coroutine for each follower
 * and records a BezierProcess for it. Update turns each record's travelled distance into t, a
 * fraction of the curve length. The coroutine then tweens the follower, frame by frame, to the
 * curve point at that t until it is within 0.1 of point3. evaluate reads a separate serialized
 * curve in world space.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class BezierWay : MonoBehaviour
{
    public List<BezierProcess> bezierProcesses = new List<BezierProcess>();

    [SerializeField]
    private BezierBase bezier = new BezierBase();

    /// <summary>
    /// Point of the way's own curve at t, in world space.
    /// </summary>
    public Vector3 evaluate(float t)
    {
        return bezier.GetPoint(t, transform.localToWorldMatrix);
    }

    /// <summary>
    /// Where the process following these points has got to: the quadratic Bezier at its t, which
    /// stops at point3.
    /// </summary>
    private Vector3 GetPositionInBezier(Vector3 point1, Vector3 point2, Vector3 point3)
    {
        // Find returns the first record with these points, so two followers on the same three
        // points share one t. With no record yet it returns a default struct with t 0, which gives
        // point1.
        var process = bezierProcesses.Find(x => x.point1 == point1 && x.point2 == point2 && x.point3 == point3);
        float t = Mathf.Clamp01(process.t);
        return (1 - t) * (1 - t) * point1 + 2 * (1 - t) * t * point2 + t * t * point3;
    }

    public void FollowWay(Transform follower, Vector3 point1, Vector3 point2, Vector3 point3, float speed)
    {
        // StartCoroutine runs Following up to its first yield before the record is added below, so
        // the first target comes from that default record.
        StartCoroutine(Following(follower, point1, point2, point3, speed));
        bezierProcesses.Add(new BezierProcess
        {
            transform = follower, point1 = point1, point2 = point2, point3 = point3, speed = speed,
            lenght = GetLenght(point1, point2, point3)
        });
    }

    private void Update()
    {
        for (int i = 0; i < bezierProcesses.Count; i++)
        {
            var process = bezierProcesses[i];
            process.distance += process.speed * Time.deltaTime;

            process.t = process.distance / process.lenght;
            // BezierProcess is a struct, so the changed copy must be written back or the list
            // keeps the old values.
            bezierProcesses[i] = process;
        }
    }

    public float GetLenght(Vector3 point1, Vector3 point2, Vector3 point3)
    {
        float result = 0;
        Vector3 previousPoint = point1;

        // Sums 100 chord lengths at t steps of 0.01 and closes with the chord to point3; for
        // (0,0,0), (1,0,0), (2,0,0) it gives about 2.
        for (float i = 0; i < 1; i += 0.01f)
        {
            float t = i + 0.01f;
            Vector3 point = (1 - t) * ((1 - t) * point1 + t * point2) + t * ((1 - t) * point2 + t * point3);
            result += Vector3.Distance(previousPoint, point);
            previousPoint = point;

            if (i + 0.01f >= 1)
            {
                result += Vector3.Distance(previousPoint, point3);
                return result;
            }
        }

        return result;
    }

    private IEnumerator Following(Transform follower, Vector3 point1, Vector3 point2, Vector3 point3, float speed)
    {
        while (Vector3.Distance(follower.position, point3) > 0.1f)
        {
            Vector3 positionInBezier = GetPositionInBezier(point1, point2, point3);
            // speed is the tween duration here but distance per second in Update; a new tween
            // toward the current curve point starts every frame.
            follower.DOMove(positionInBezier, speed);

            yield return null;
        }
    }

    public struct BezierProcess
    {
        public Transform transform;
        public Vector3 point1;
        public Vector3 point2;
        public Vector3 point3;
        public float speed;
        public float lenght;
        public float distance;
        public float t;
        public Vector3 angle;
    }
}
