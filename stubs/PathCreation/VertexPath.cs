// Stand-in for PathCreator's VertexPath, BezierPath and EndOfPathInstruction: a polyline placed by a transform, queried by distance or time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    /// <summary>
    /// Treats the points as a polyline rebuilt from the transform on every query; a time is a share
    /// of its length, wrapped by the end instruction and located by walking the running distances.
    /// </summary>
    public enum EndOfPathInstruction { Loop, Reverse, Stop }

    /// <summary>Stand-in only: holds the anchor points of a path; the stand-in joins them with straight segments.</summary>
    public class BezierPath
    {
    }

    public class VertexPath
    {
        public readonly Vector3[] localPoints;
        public readonly bool isClosedLoop;
        public readonly Transform transform;

        /// <summary>Stand-in only: a path through the given points, local to the transform (world points when it is null).</summary>
        public VertexPath(Vector3[] localPoints, Transform transform = null, bool isClosedLoop = false)
        {
            this.localPoints = localPoints ?? new Vector3[0];
            this.transform = transform;
            this.isClosedLoop = isClosedLoop;
        }

        public Vector3 GetPoint(int index) => transform != null ? transform.TransformPoint(localPoints[index]) : localPoints[index];

        // World points, with the first repeated at the end of a closed loop, and the distance at each.
        private Vector3[] Points(out float[] at)
        {
            int n = localPoints.Length, m = isClosedLoop && n > 1 ? n + 1 : n;
            var pts = new Vector3[m];
            at = new float[m];
            for (int i = 0; i < m; i++)
            {
                pts[i] = GetPoint(i % n);
                if (i > 0) at[i] = at[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
            }
            return pts;
        }

        public float length
        {
            get { Points(out float[] at); return at.Length == 0 ? 0f : at[at.Length - 1]; }
        }

        private static float Wrap(float t, EndOfPathInstruction end)
        {
            switch (end)
            {
                case EndOfPathInstruction.Loop: return t - Mathf.Floor(t);
                case EndOfPathInstruction.Reverse: return Mathf.PingPong(t, 1f);
                default: return Mathf.Clamp01(t);
            }
        }

        // The segment holding share t of the length: its index and the fraction along it.
        private int Segment(float t, EndOfPathInstruction end, out Vector3[] pts, out float frac)
        {
            pts = Points(out float[] at);
            frac = 0f;
            if (pts.Length < 2) return -1;
            float d = Wrap(t, end) * at[at.Length - 1];
            int i = 0;
            while (i < pts.Length - 2 && at[i + 1] < d) i++;
            float seg = at[i + 1] - at[i];
            frac = seg > 0f ? Mathf.Clamp01((d - at[i]) / seg) : 0f;
            return i;
        }

        public Vector3 GetPointAtTime(float t, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Segment(t, endOfPathInstruction, out Vector3[] pts, out float frac);
            if (i < 0) return pts.Length == 1 ? pts[0] : Vector3.zero;
            return Vector3.Lerp(pts[i], pts[i + 1], frac);
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
            => GetPointAtTime(Share(dst), endOfPathInstruction);

        public Vector3 GetDirection(float t, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            int i = Segment(t, endOfPathInstruction, out Vector3[] pts, out _);
            return i < 0 ? Vector3.forward : (pts[i + 1] - pts[i]).normalized;
        }

        public Quaternion GetRotation(float t, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            Vector3 dir = GetDirection(t, endOfPathInstruction);
            // Uses world up as the look rotation's up axis, whereas PathCreator's VertexPath turns
            // along its own normals.
            return dir == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(dir, Vector3.up);
        }

        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
            => GetRotation(Share(dst), endOfPathInstruction);

        private float Share(float dst)
        {
            float len = length;
            return len > 0f ? dst / len : 0f;
        }

        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            var pts = Points(out float[] at);
            if (pts.Length < 2) return 0f;
            float best = float.MaxValue, dist = 0f;
            for (int i = 0; i < pts.Length - 1; i++)
            {
                Vector3 a = pts[i], ab = pts[i + 1] - a;
                float sq = ab.sqrMagnitude;
                float f = sq > 0f ? Mathf.Clamp01(Vector3.Dot(worldPoint - a, ab) / sq) : 0f;
                float d = (a + ab * f - worldPoint).sqrMagnitude;
                if (d < best) { best = d; dist = at[i] + (at[i + 1] - at[i]) * f; }
            }
            return dist;
        }
    }
}
