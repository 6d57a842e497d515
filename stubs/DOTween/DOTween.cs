// Stand-in for DOTween's static API and update loop: tweens advance on Engine.OnFrame (Fixed ones on OnFixedStep), die with their destroyed target, and are cleared on Engine.Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            Engine.OnFrame += () => Update(false);
            Engine.OnFixedStep += () => Update(true);
            Engine.ResetAll += () => { foreach (var t in tweens) { t.active = false; t.playing = false; } tweens.Clear(); };
        }

        internal static void Add(Tween t) => tweens.Add(t);

        private static void Update(bool fixedStep)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.parent != null || t.updateType == UpdateType.Manual || (t.updateType == UpdateType.Fixed) != fixedStep) continue;
                if (t.TargetGone()) { t.DoKill(false); continue; }
                if (!t.playing) continue;
                float dt = fixedStep ? Time.fixedDeltaTime : t.independent ? Time.unscaledDeltaTime : Time.deltaTime;
                dt *= t.timeScale * DOTween.timeScale;
                t.MoveTo(t.elapsed + (t.isBackwards ? -dt : dt));
            }
            tweens.RemoveAll(t => !t.active);
        }

        internal static IEnumerable<Tween> Roots(object targetOrId) => tweens.Where(t => t.active && t.parent == null
            && (targetOrId == null || ReferenceEquals(t.target, targetOrId) || t.id != null && t.id.Equals(targetOrId))).ToArray();
    }

    public static class DOTween
    {
        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool defaultAutoKill = true;

        private static readonly Func<float, float, float, float> LerpF = (a, b, t) => a + (b - a) * t;
        private static readonly Func<Vector3, Vector3, float, Vector3> LerpV3 = (a, b, t) => a + (b - a) * t;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new TweenerCore<float>(getter, setter, endValue, duration, LerpF, (a, b) => a + b);
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * (double)t), (a, b) => a + b);
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpV3, (a, b) => a + b);
        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => new TweenerCore<Color>(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b);
        // Virtual tween of a float from startValue to endValue, as DOTween's setter-only overload.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration);
        }

        internal static TweenerCore<Quaternion> ToQuaternion(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
            => new TweenerCore<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped, (a, b) => a * b);
        internal static TweenerCore<Vector3> ToVector3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpV3, (a, b) => a + b);

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            var list = TweenManager.Roots(targetOrId);
            foreach (var t in list) t.DoKill(complete);
            return list.Count();
        }

        /// <summary>
        /// Counts every live root tween that matches, whether it was playing or already paused,
        /// where DOTween's Pause counts only the tweens it actually paused.
        /// </summary>
        public static int Pause(object targetOrId) => Each(targetOrId, t => t.SetPlaying(false));

        private static int Each(object targetOrId, Action<Tween> action)
        {
            if (targetOrId == null) return 0;
            var list = TweenManager.Roots(targetOrId);
            foreach (var t in list) action(t);
            return list.Count();
        }
    }

    public static class DOVirtual
    {
        // Calls back after the delay, on unscaled time by default, as DOTween's DOVirtual.DelayedCall.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = DOTween.Sequence();
            s.Extend(delay);
            s.onStepComplete = callback;
            s.independent = ignoreTimeScale;
            return s;
        }
    }
}
