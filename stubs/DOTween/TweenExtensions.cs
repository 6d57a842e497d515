// Stand-in for DOTween's chained settings and controls on a tween (SetEase, SetLoops, OnComplete, Append, Kill, Play...).
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; t.customEase = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.ease = Ease.INTERNAL_Custom; t.curve = animCurve; t.customEase = null; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t.parent == null && !t.started) t.delay = Mathf.Max(0f, delay); return t; }
        /// <summary>
        /// Unlike DOTween, which ignores SetLoops once the tween has started, this stub still
        /// applies it after the start and skips only nested tweens; a count of zero becomes one
        /// loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t.parent == null) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { if (t.parent == null) { t.SetLoops(loops).loopType = loopType; } return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.updateType = updateType; t.independent = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (!t.started) t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween { t.recyclable = recyclable; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Tweener From(this Tweener t, int fromValue, bool setImmediately = true, bool isRelative = false) { t.SetFrom(fromValue, setImmediately, isRelative); return t; }
        public static Tweener From(this Tweener t, Vector3 fromValue, bool setImmediately = true, bool isRelative = false) { t.SetFrom(fromValue, setImmediately, isRelative); return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.End, t, null);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.LastStart, t, null);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t, null);
        public static Sequence AppendInterval(this Sequence s, float interval) { s.Extend(interval); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.End, null, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.Add(atPosition, null, callback);
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { if (t != null && t.parent == null) t.DoKill(complete); }
        public static void Complete(this Tween t) => t.Complete(false);
        /// <summary>
        /// Ignores withCallbacks: moving to the end always fires a sequence's inserted callbacks
        /// that have not yet fired. DOTween fires them only when withCallbacks is true, so for
        /// sequences Complete() differs from DOTween.
        /// </summary>
        public static void Complete(this Tween t, bool withCallbacks) { if (t != null && t.active && t.LoopCount >= 0 && t.parent == null) t.MoveTo(t.Total); }
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.parent == null) t.SetPlaying(true); return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.parent == null) t.SetPlaying(false); return t; }
        public static void PlayForward(this Tween t) { if (t != null && t.parent == null) { t.isBackwards = false; t.SetPlaying(!t.completed); } }
        public static void PlayBackwards(this Tween t) { if (t != null && t.parent == null) { t.isBackwards = true; t.SetPlaying(t.elapsed > 0f); } }

        public static YieldInstruction WaitForCompletion(this Tween t) => new TweenWait(t);

        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing;
        public static bool IsPaused(this Tween t) => t != null && t.active && !t.playing;
        public static float Duration(this Tween t, bool includeLoops = true)
            => t == null ? 0f : includeLoops ? (t.LoopCount < 0 ? float.PositiveInfinity : t.duration * t.LoopCount) : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float p = Mathf.Max(0f, t.elapsed - t.delay);
            if (includeLoops || t.duration <= 0f) return p;
            return t.completed ? t.duration : p - Mathf.Floor(p / t.duration) * t.duration;
        }
    }
}
