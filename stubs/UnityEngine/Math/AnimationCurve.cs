// Stand-in for Unity's AnimationCurve, Keyframe and WrapMode: keyframed float curve with Hermite evaluation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Once, Clamp and Default are not defined here, though Unity's WrapMode has them.
    /// </summary>
    public enum WrapMode
    {
        Loop = 2,
        PingPong = 4,
        ClampForever = 8,
    }

    public partial struct Keyframe
    {
        float m_Time;
        float m_Value;
        float m_InTangent;
        float m_OutTangent;
        int m_WeightedMode;
        float m_InWeight;
        float m_OutWeight;

        public Keyframe(float time, float value) : this(time, value, 0F, 0F) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            m_Time = time;
            m_Value = value;
            m_InTangent = inTangent;
            m_OutTangent = outTangent;
            m_WeightedMode = 0;
            m_InWeight = 1F / 3F;
            m_OutWeight = 1F / 3F;
        }

        public float time { get => m_Time; set => m_Time = value; }
        public float value { get => m_Value; set => m_Value = value; }
        public float inTangent { get => m_InTangent; set => m_InTangent = value; }
        public float outTangent { get => m_OutTangent; set => m_OutTangent = value; }
    }

    public partial class AnimationCurve : IEquatable<AnimationCurve>
    {
        readonly List<Keyframe> m_Keys = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
        public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;

        public Keyframe[] keys
        {
            get => m_Keys.ToArray();
            set
            {
                m_Keys.Clear();
                if (value == null) return;
                m_Keys.AddRange(value);
                SortKeys();
            }
        }

        void SortKeys()
        {
            // stable insertion sort by time
            for (int i = 1; i < m_Keys.Count; i++)
            {
                Keyframe k = m_Keys[i];
                int j = i - 1;
                while (j >= 0 && m_Keys[j].time > k.time) { m_Keys[j + 1] = m_Keys[j]; j--; }
                m_Keys[j + 1] = k;
            }
        }

        public Keyframe this[int index] => m_Keys[index];

        public int length => m_Keys.Count;

        public int AddKey(float time, float value)
        {
            int index = AddKey(new Keyframe(time, value));
            if (index != -1) RecalculateSplineSlope(index, 0F);
            return index;
        }

        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
            if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
            m_Keys.Insert(i, key);
            return i;
        }

        void RecalculateSplineSlope(int index, float bias)
        {
            int count = m_Keys.Count;
            if (count < 2 || index < 0 || index >= count) return;
            Keyframe key = m_Keys[index];
            float m;
            if (index == 0)
            {
                Keyframe next = m_Keys[1];
                m = SafeDiv(next.value - key.value, next.time - key.time);
            }
            else if (index == count - 1)
            {
                Keyframe prev = m_Keys[index - 1];
                m = SafeDiv(key.value - prev.value, key.time - prev.time);
            }
            else
            {
                Keyframe prev = m_Keys[index - 1], next = m_Keys[index + 1];
                float m1 = SafeDiv(key.value - prev.value, key.time - prev.time);
                float m2 = SafeDiv(next.value - key.value, next.time - key.time);
                m = (1.0F + bias) * 0.5F * m1 + (1.0F - bias) * 0.5F * m2;
            }
            key.inTangent = m;
            key.outTangent = m;
            m_Keys[index] = key;
        }

        static float SafeDiv(float y, float x) => Math.Abs(x) > 1e-12f ? y / x : 0F;

        static float WrapTime(float time, WrapMode mode, float start, float length)
        {
            if (mode == WrapMode.Loop) return start + Mathf.Repeat(time - start, length);
            if (mode == WrapMode.PingPong) return start + Mathf.PingPong(time - start, length);
            return time;
        }

        public float Evaluate(float time)
        {
            int count = m_Keys.Count;
            if (count == 0) return 0F;
            Keyframe first = m_Keys[0], last = m_Keys[count - 1];
            if (count == 1) return first.value;
            float start = first.time, end = last.time, len = end - start;
            if (len > 0F)
            {
                if (time < start) time = WrapTime(time, preWrapMode, start, len);
                else if (time > end) time = WrapTime(time, postWrapMode, start, len);
            }
            if (time <= start) return first.value;
            if (time >= end) return last.value;

            int lo = 0, hi = count - 1;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) >> 1;
                if (m_Keys[mid].time <= time) lo = mid; else hi = mid;
            }
            return HermiteInterpolate(m_Keys[lo], m_Keys[hi], time);
        }

        /// <summary>
        /// Key weights are ignored here, so every segment is a plain Hermite curve; Unity evaluates
        /// keys with weighted tangents as weighted Bézier segments.
        /// </summary>
        static float HermiteInterpolate(Keyframe lhs, Keyframe rhs, float time)
        {
            float dx = rhs.time - lhs.time;
            if (dx <= 0F) return lhs.value;
            float m0 = lhs.outTangent, m1 = rhs.inTangent;
            if (float.IsInfinity(m0) || float.IsInfinity(m1)) return lhs.value;
            float t = (time - lhs.time) / dx;
            m0 *= dx;
            m1 *= dx;
            float t2 = t * t, t3 = t2 * t;
            float a = 2F * t3 - 3F * t2 + 1F;
            float b = t3 - 2F * t2 + t;
            float c = t3 - t2;
            float d = -2F * t3 + 3F * t2;
            return a * lhs.value + b * m0 + c * m1 + d * rhs.value;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd) return new AnimationCurve(new Keyframe(timeStart, valueStart));
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0.0F, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0.0F));
        }

        public override bool Equals(object o) => o is AnimationCurve other && Equals(other);

        public bool Equals(AnimationCurve other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (other.m_Keys.Count != m_Keys.Count || other.preWrapMode != preWrapMode || other.postWrapMode != postWrapMode) return false;
            for (int i = 0; i < m_Keys.Count; i++)
            {
                Keyframe a = m_Keys[i], b = other.m_Keys[i];
                if (a.time != b.time || a.value != b.value || a.inTangent != b.inTangent || a.outTangent != b.outTangent) return false;
            }
            return true;
        }

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
    }
}
