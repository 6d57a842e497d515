// Stand-in for DOTween's ease curves: maps the elapsed share of a loop (0..1) to the eased share of the change.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        private const float HalfPi = Mathf.PI / 2f;

        internal static float Evaluate(Tween t, float x)
        {
            if (t.customEase != null) return t.customEase(x, 1f, t.overshoot, t.period);
            if (t.curve != null)
            {
                float len = t.curve.length > 0 ? t.curve[t.curve.length - 1].time : 1f;
                return t.curve.Evaluate(x * len);
            }
            return Evaluate(t.ease, x, t.overshoot, t.period);
        }

        internal static float Evaluate(Ease ease, float x, float s = 1.70158f, float p = 0f)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - Mathf.Cos(x * HalfPi);
                case Ease.OutSine: return Mathf.Sin(x * HalfPi);
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * x) - 1f);
                case Ease.InQuad: return x * x;
                case Ease.OutQuad: return -x * (x - 2f);
                case Ease.InOutQuad: return x < 0.5f ? 2f * x * x : -2f * x * x + 4f * x - 1f;
                case Ease.InCubic: return x * x * x;
                case Ease.OutCubic: return 1f + Pow(x - 1f, 3);
                case Ease.InOutCubic: return x < 0.5f ? 4f * x * x * x : 1f + Pow(2f * x - 2f, 3) / 2f;
                case Ease.InQuart: return Pow(x, 4);
                case Ease.OutQuart: return 1f - Pow(x - 1f, 4);
                case Ease.InOutQuart: return x < 0.5f ? 8f * Pow(x, 4) : 1f - Pow(2f * x - 2f, 4) / 2f;
                case Ease.InQuint: return Pow(x, 5);
                case Ease.OutQuint: return 1f + Pow(x - 1f, 5);
                case Ease.InOutQuint: return x < 0.5f ? 16f * Pow(x, 5) : 1f + Pow(2f * x - 2f, 5) / 2f;
                case Ease.InExpo: return x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f));
                case Ease.OutExpo: return x >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * x);
                case Ease.InOutExpo:
                    if (x <= 0f || x >= 1f) return x <= 0f ? 0f : 1f;
                    return x < 0.5f ? Mathf.Pow(2f, 20f * x - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * x + 10f)) / 2f;
                case Ease.InCirc: return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - x * x));
                case Ease.OutCirc: return Mathf.Sqrt(Mathf.Max(0f, 1f - (x - 1f) * (x - 1f)));
                case Ease.InOutCirc:
                    return x < 0.5f ? (1f - Mathf.Sqrt(Mathf.Max(0f, 1f - 4f * x * x))) / 2f
                        : (Mathf.Sqrt(Mathf.Max(0f, 1f - Pow(-2f * x + 2f, 2))) + 1f) / 2f;
                case Ease.InBack: return x * x * ((s + 1f) * x - s);
                case Ease.OutBack: { float y = x - 1f; return y * y * ((s + 1f) * y + s) + 1f; }
                case Ease.InOutBack:
                {
                    float k = s * 1.525f;
                    return x < 0.5f ? Pow(2f * x, 2) * ((k + 1f) * 2f * x - k) / 2f
                        : (Pow(2f * x - 2f, 2) * ((k + 1f) * (2f * x - 2f) + k) + 2f) / 2f;
                }
                case Ease.InElastic: return 1f - Elastic(1f - x, s, p);
                case Ease.OutElastic: return Elastic(x, s, p);
                case Ease.InOutElastic: return x < 0.5f ? (1f - Elastic(1f - 2f * x, s, p)) / 2f : (1f + Elastic(2f * x - 1f, s, p)) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - x);
                case Ease.OutBounce: return Bounce(x);
                case Ease.InOutBounce: return x < 0.5f ? (1f - Bounce(1f - 2f * x)) / 2f : (1f + Bounce(2f * x - 1f)) / 2f;
                case Ease.Flash: case Ease.InFlash: case Ease.OutFlash: case Ease.InOutFlash: return Flash(ease, x, s, p);
                case Ease.INTERNAL_Zero: return 1f;
                default: return -x * (x - 2f);
            }
        }

        private static float Pow(float x, int n)
        {
            float r = 1f;
            for (int i = 0; i < n; i++) r *= x;
            return r;
        }

        // Decaying sine that ends at 1; the amplitude (at least 1) and the period (0.3 when unset) shape it.
        private static float Elastic(float x, float amplitude, float period)
        {
            if (x <= 0f || x >= 1f) return x <= 0f ? 0f : 1f;
            // An unset period becomes 0.3 for every elastic ease here, the in-out one included,
            // where DOTween uses 0.45 for InOutElastic.
            if (period <= 0f) period = 0.3f;
            float a = Mathf.Max(1f, amplitude);
            float shift = period / (2f * Mathf.PI) * (float)Math.Asin(1f / a);
            return a * Mathf.Pow(2f, -10f * x) * Mathf.Sin((x - shift) * 2f * Mathf.PI / period) + 1f;
        }

        private static float Bounce(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d) return n * x * x;
            if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }

        // The overshoot is the number of flashes (back and forth between start and end); an odd count ends at the end value,
        // an even one back at the start. A period between -1 and 1 fades the flashes in (negative) or out (positive).
        private static float Flash(Ease ease, float x, float overshoot, float period)
        {
            int n = Mathf.Max(1, Mathf.RoundToInt(overshoot));
            float pos = Mathf.Clamp01(x) * n;
            int i = Mathf.Min((int)pos, n - 1);
            float f = pos - i;
            if (ease == Ease.InFlash) f = f * f;
            else if (ease == Ease.OutFlash) f = 1f - (1f - f) * (1f - f);
            else if (ease == Ease.InOutFlash) f = f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
            float v = i % 2 == 0 ? f : 1f - f;
            float decay = Mathf.Clamp(period, -1f, 1f);
            if (decay > 0f && i < n - 1) v *= 1f - decay * i / n;
            else if (decay < 0f && i < n - 1) v *= 1f + decay * (n - 1 - i) / n;
            return v;
        }
    }
}
