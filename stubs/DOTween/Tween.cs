// Stand-in for DOTween's Tween, Tweener and Sequence: tweens moved to a new time apply the eased value for each loop they cross and fire their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>
        /// Lacks the stringId and intId fields that DOTween's Tween also has.
        /// </summary>
        public object id;
        public object target;
        public float timeScale = 1f;
        public bool isBackwards;
        /// <summary>
        /// Lacks DOTween's onWaypointChange callback.
        /// </summary>
        public TweenCallback onStart, onPlay, onPause, onUpdate, onStepComplete, onComplete, onKill, onRewind;

        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal AnimationCurve curve;
        internal EaseFunction customEase;
        internal float overshoot = 1.70158f, period;
        internal bool relative, autoKill = DOTween.defaultAutoKill, recyclable, independent;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool active = true, playing = true, started, completed;
        internal float elapsed;
        internal Sequence parent;

        protected Tween() { TweenManager.Add(this); }

        // Length of one loop, without the delay.
        internal abstract float duration { get; }
        internal int LoopCount => parent != null && loops < 0 ? 1 : loops;
        internal float Total => LoopCount < 0 ? float.PositiveInfinity : delay + duration * LoopCount;

        internal virtual void Startup() { }
        // Applies the state at time `to` of loop `loop`, coming from time `from` of the same loop.
        internal abstract void ApplyCycle(int loop, float from, float to, bool silent);
        internal virtual void BeginLoop(int loop) { }
        internal virtual void Killed() { }

        internal static void Fire(TweenCallback callback)
        {
            if (callback != null) Engine.Guard(() => callback());
        }

        internal bool TargetGone() => target is UnityEngine.Object o && !o;

        // Moves the tween to the given time (delay and loops included), applying values and firing callbacks.
        internal void MoveTo(float to, bool silent = false)
        {
            if (!active) return;
            to = Mathf.Clamp(to, 0f, Total);
            float from = elapsed;
            if (to == from && started) return;
            elapsed = to;
            float pf = from - delay, pt = to - delay;
            if (LoopCount >= 0 && to >= Total) pt = duration * LoopCount;
            if (pt < 0f)
            {
                if (started && pf > 0f) Move(pf, 0f, silent);
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
                if (!silent) { Fire(onStart); Fire(onPlay); }
                if (!active) return;
                pf = 0f;
                if (pt == 0f) ApplyCycle(0, 0f, 0f, silent);
            }
            Move(Mathf.Max(pf, 0f), pt, silent);
        }

        private int LoopAt(float p, out float inLoop)
        {
            float d = duration;
            int n = LoopCount;
            if (d <= 0f || n >= 0 && p >= d * n) { inLoop = d; return Mathf.Max(0, n - 1); }
            int l = (int)Math.Floor(p / d);
            inLoop = p - l * d;
            return l;
        }

        private void Move(float pf, float pt, bool silent)
        {
            float d = duration;
            int n = LoopCount;
            int lf = LoopAt(pf, out float tf), lt = LoopAt(pt, out float tt);
            int guard = 0;
            if (pt >= pf)
            {
                while (lf < lt && active && guard++ < 100000)
                {
                    ApplyCycle(lf, tf, d, silent);
                    if (!silent) Fire(onStepComplete);
                    lf++; tf = 0f;
                    if (active) BeginLoop(lf);
                }
                if (!active) return;
                if (pt > pf || d <= 0f) ApplyCycle(lt, tf, tt, silent);
                if (!silent) Fire(onUpdate);
                if (active && n >= 0 && pt >= d * n && !completed)
                {
                    completed = true;
                    if (parent == null) playing = false;
                    if (!silent) { Fire(onStepComplete); Fire(onComplete); }
                    if (active && autoKill && parent == null) DoKill(false);
                }
            }
            else
            {
                completed = false;
                while (lf > lt && active && guard++ < 100000)
                {
                    ApplyCycle(lf, tf, 0f, silent);
                    lf--; tf = d;
                }
                if (!active) return;
                ApplyCycle(lt, tf, tt, silent);
                if (!silent) Fire(onUpdate);
                if (active && pt <= 0f && isBackwards && parent == null)
                {
                    playing = false;
                    if (!silent) Fire(onRewind);
                }
            }
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && LoopCount >= 0) MoveTo(Total);
            if (!active) return;
            active = false;
            playing = false;
            Killed();
            Fire(onKill);
        }

        internal void SetPlaying(bool play)
        {
            if (!active || playing == play) return;
            playing = play;
            if (started) Fire(play ? onPlay : onPause);
        }
    }

    public abstract class Tweener : Tween
    {
        internal Action onStartup;

        // Changes the end value (of the tween's own type) and rewinds the tween without pausing it.
        public abstract Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false);
        internal abstract void SetFrom(object value, bool setImmediately, bool isRelative);
    }

    internal sealed class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private float length;
        private T startValue, endValue, endInput;
        private bool valuesSet;
        internal Func<T, T, T> fixEnd;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter; this.setter = setter; this.lerp = lerp; this.add = add;
            endInput = endValue;
            length = Mathf.Max(0f, duration);
            ease = DOTween.defaultEaseType;
        }

        internal override float duration => length;

        internal override void Startup()
        {
            onStartup?.Invoke();
            if (valuesSet) return;
            startValue = getter();
            endValue = relative ? add(startValue, endInput) : endInput;
            if (!relative && fixEnd != null) endValue = fixEnd(startValue, endValue);
            valuesSet = true;
        }

        internal override void ApplyCycle(int loop, float from, float to, bool silent)
        {
            float f = length > 0f ? to / length : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
            float eased = EaseManager.Evaluate(this, f);
            if (loopType == LoopType.Incremental) eased += loop;
            T value = lerp(startValue, endValue, eased);
            if (!Engine.Guard(() => setter(value))) DoKill(false);
        }

        private static bool TryConvert(object value, out T result)
        {
            if (value is T t) { result = t; return true; }
            result = default;
            try
            {
                if (typeof(T) == typeof(Vector3) && value is float f) { result = (T)(object)new Vector3(f, f, f); return true; }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)) && !(value is string))
                {
                    result = (T)Convert.ChangeType(value, typeof(T));
                    return true;
                }
            }
            catch (Exception) { }
            Debug.LogWarning("DOTween: a value of type " + value?.GetType().Name + " does not fit a tween of " + typeof(T).Name);
            return false;
        }

        public override Tweener ChangeEndValue(object newEndValue, float newDuration = -1f, bool snapStartValue = false)
        {
            if (!active || !TryConvert(newEndValue, out T end)) return this;
            if (!valuesSet) { endInput = end; if (newDuration >= 0f) length = newDuration; return this; }
            if (snapStartValue) startValue = getter();
            endValue = end;
            if (newDuration >= 0f) length = newDuration;
            Rewound();
            return this;
        }

        private void Rewound()
        {
            elapsed = 0f;
            completed = false;
            if (delay <= 0f && started) ApplyCycle(0, 0f, 0f, true);
        }

        internal override void SetFrom(object value, bool setImmediately, bool isRelative)
        {
            if (!TryConvert(value, out T from)) return;
            T current = getter();
            startValue = isRelative ? add(current, from) : from;
            endValue = relative ? add(current, endInput) : endInput;
            valuesSet = true;
            if (setImmediately) Engine.Guard(() => setter(startValue));
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            internal float start;
            internal Tween tween;
            internal TweenCallback callback;
            internal bool fired;
        }

        private const float Epsilon = 1e-4f;
        private readonly List<Item> items = new List<Item>();
        private float length, lastStart;

        internal Sequence() { ease = Ease.Linear; }

        internal override float duration => length;

        internal Sequence Add(float at, Tween t, TweenCallback callback, bool prepend = false)
        {
            if (t != null)
            {
                if (!t.active || t.parent != null || t == this) return this;
                t.parent = this;
                at += t.delay;
                t.delay = 0f;
                t.elapsed = 0f;
                length = Mathf.Max(length, at + t.Total);
                lastStart = at;
            }
            var item = new Item { start = at, tween = t, callback = callback };
            if (prepend) { items.Insert(0, item); return this; }
            int i = items.Count;
            while (i > 0 && items[i - 1].start > at) i--;
            items.Insert(i, item);
            length = Mathf.Max(length, at);
            return this;
        }

        internal float End => length;
        internal float LastStart => lastStart;
        internal void Extend(float interval) => length += interval;

        internal override void ApplyCycle(int loop, float from, float to, bool silent)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) { from = length - from; to = length - to; }
            if (length > 0f && (ease != Ease.Linear || curve != null || customEase != null))
            {
                from = length * EaseManager.Evaluate(this, from / length);
                to = length * EaseManager.Evaluate(this, to / length);
            }
            Run(from, to, silent);
        }

        internal override void BeginLoop(int loop)
        {
            if (loopType != LoopType.Yoyo) Run(length, 0f, true);
        }

        private void Run(float from, float to, bool silent)
        {
            if (to >= from)
            {
                for (int i = 0; i < items.Count && active; i++)
                {
                    var item = items[i];
                    if (item.start > to + Epsilon) continue;
                    if (item.callback != null)
                    {
                        if (item.fired) continue;
                        item.fired = true;
                        if (!silent) Fire(item.callback);
                    }
                    else
                    {
                        float local = to - item.start, total = item.tween.Total;
                        item.tween.MoveTo(local >= total - Epsilon ? total : Mathf.Max(0f, local), silent);
                    }
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0 && active; i--)
                {
                    var item = items[i];
                    if (item.callback != null)
                    {
                        if (!item.fired || item.start <= to + Epsilon) continue;
                        item.fired = false;
                        if (!silent) Fire(item.callback);
                    }
                    else if (item.tween.started) item.tween.MoveTo(Mathf.Max(0f, to - item.start), silent);
                }
                if (to <= 0f) foreach (var item in items) item.fired = false;
            }
        }

        internal override void Killed()
        {
            foreach (var item in items) item.tween?.DoKill(false);
        }
    }

    internal sealed class TweenWait : CustomYieldInstruction
    {
        private readonly Tween tween;
        internal TweenWait(Tween tween) => this.tween = tween;
        public override bool keepWaiting => tween != null && tween.active && !tween.completed;
    }
}
