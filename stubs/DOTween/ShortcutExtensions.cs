// Stand-in for DOTween's Transform shortcuts (move, rotate, scale, punch, shake, look-at, jump) and per-target controls (DOKill, DOPause...), built on DOTween.To.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        private static DOSetter<Vector3> Snap(DOSetter<Vector3> set, bool snapping)
            => snapping ? v => set(new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z))) : set;

        private static Tweener Axis(Transform tr, bool local, int axis, float end, float duration, bool snapping)
        {
            DOGetter<Vector3> get = local ? () => tr.localPosition : () => tr.position;
            DOSetter<Vector3> set = local ? v => tr.localPosition = v : v => tr.position = v;
            return DOTween.To(() => get()[axis], f => { Vector3 p = get(); p[axis] = snapping ? Mathf.Round(f) : f; set(p); }, end, duration).SetTarget(tr);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position, Snap(v => target.position = v, snapping), endValue, duration).SetTarget(target);
        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Axis(target, false, 1, endValue, duration, snapping);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.localPosition, Snap(v => target.localPosition = v, snapping), endValue, duration).SetTarget(target);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Axis(target, true, 0, endValue, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Axis(target, true, 1, endValue, duration, snapping);
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => Axis(target, true, 2, endValue, duration, snapping);

        private static Tweener Rotate(Transform tr, bool local, Vector3 end, float duration, RotateMode mode)
        {
            DOGetter<Quaternion> get = local ? () => tr.localRotation : () => tr.rotation;
            DOSetter<Quaternion> set = local ? q => tr.localRotation = q : q => tr.rotation = q;
            TweenerCore<Vector3> t;
            if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
            {
                Quaternion from = Quaternion.identity;
                t = DOTween.ToVector3(() => Vector3.zero, v => set(mode == RotateMode.LocalAxisAdd ? from * Quaternion.Euler(v) : Quaternion.Euler(v) * from), end, duration);
                t.onStartup = () => from = get();
            }
            else
            {
                t = DOTween.ToVector3(() => get().eulerAngles, v => set(Quaternion.Euler(v)), end, duration);
                if (mode == RotateMode.Fast)
                    t.fixEnd = (s, e) => s + new Vector3(Mathf.DeltaAngle(s.x, e.x), Mathf.DeltaAngle(s.y, e.y), Mathf.DeltaAngle(s.z, e.z));
            }
            return t.SetTarget(tr);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, duration, mode);
        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => DOTween.ToQuaternion(() => target.rotation, q => target.rotation = q, endValue, duration).SetTarget(target);
        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => DOTween.ToQuaternion(() => target.localRotation, q => target.localRotation = q, endValue, duration).SetTarget(target);

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            var t = DOTween.ToQuaternion(() => target.rotation, q => target.rotation = q, Quaternion.identity, duration);
            t.fixEnd = (s, e) =>
            {
                Vector3 dir = towards - target.position;
                if (dir == Vector3.zero) return s;
                Vector3 look = Quaternion.LookRotation(dir, up ?? Vector3.up).eulerAngles, cur = s.eulerAngles;
                if (axisConstraint == AxisConstraint.X) look = new Vector3(look.x, cur.y, cur.z);
                else if (axisConstraint == AxisConstraint.Y) look = new Vector3(cur.x, look.y, cur.z);
                else if (axisConstraint == AxisConstraint.Z) look = new Vector3(cur.x, cur.y, look.z);
                return Quaternion.Euler(look);
            };
            return t.SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        public static Tweener DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => ScaleAxis(target, 0, endValue, duration);
        public static Tweener DOScaleY(this Transform target, float endValue, float duration) => ScaleAxis(target, 1, endValue, duration);

        private static Tweener ScaleAxis(Transform tr, int axis, float end, float duration)
            => DOTween.To(() => tr.localScale[axis], f => { Vector3 s = tr.localScale; s[axis] = f; tr.localScale = s; }, end, duration).SetTarget(tr);


        // Moves straight to the end while hopping numJumps parabolas of height jumpPower.
        private static Sequence Jump(Transform tr, bool local, Vector3 end, float power, int jumps, float duration, bool snapping)
        {
            jumps = Mathf.Max(1, jumps);
            Vector3 start = default;
            DOSetter<Vector3> set = Snap(local ? v => tr.localPosition = v : v => tr.position = v, snapping);
            var t = DOTween.To(() => 0f, f =>
            {
                float hop = f * jumps - Mathf.Floor(f * jumps);
                if (f >= 1f) hop = 0f;
                set(start + (end - start) * f + Vector3.up * (power * 4f * hop * (1f - hop)));
            }, 1f, duration).SetEase(Ease.Linear);
            ((Tweener)t).onStartup = () => start = local ? tr.localPosition : tr.position;
            return DOTween.Sequence().Append(t).SetTarget(tr);
        }

        // Punch: back-and-forth swings along the punch vector, fading to zero; the back swings are scaled by the elasticity.
        private static Vector3[] PunchPoints(Vector3 punch, float duration, int vibrato, float elasticity)
        {
            int n = Mathf.Max(2, (int)(vibrato * duration));
            var pts = new Vector3[n + 2];
            for (int i = 0; i < n; i++)
            {
                float decay = (float)(n - i) / n;
                pts[i + 1] = (i % 2 == 0 ? punch : -punch * Mathf.Clamp01(elasticity)) * decay;
            }
            return pts;
        }

        // Shake: random points within the strength, each roughly opposite the previous one (randomness in degrees widens the spread),
        // fading to zero when fadeOut; drawn from UnityEngine.Random so a seeded run repeats.
        private static Vector3[] ShakePoints(Vector3 strength, float duration, int vibrato, float randomness, bool fadeOut)
        {
            int n = Mathf.Max(2, (int)(vibrato * duration));
            var pts = new Vector3[n + 2];
            Vector3 dir = UnityEngine.Random.onUnitSphere;
            float spread = Mathf.Clamp(randomness, 0f, 180f) / 180f;
            for (int i = 0; i < n; i++)
            {
                dir = (-dir + UnityEngine.Random.insideUnitSphere * (2f * spread)).normalized;
                if (dir == Vector3.zero) dir = UnityEngine.Random.onUnitSphere;
                float decay = fadeOut ? (float)(n - i) / n : 1f;
                pts[i + 1] = Vector3.Scale(dir, strength) * decay;
            }
            return pts;
        }

        private static Tweener Offsets(Transform tr, Vector3[] pts, float duration, DOGetter<Vector3> get, DOSetter<Vector3> set)
        {
            Vector3 start = default;
            var t = DOTween.To(() => 0f, f =>
            {
                float x = Mathf.Clamp01(f) * (pts.Length - 1);
                int i = Mathf.Min((int)x, pts.Length - 2);
                set(start + pts[i] + (pts[i + 1] - pts[i]) * (x - i));
            }, 1f, duration).SetEase(Ease.Linear).SetTarget(tr);
            t.onStartup = () => start = get();
            return t;
        }

        private static Tweener Eulers(Transform tr, Vector3[] pts, float duration)
            => Offsets(tr, pts, duration, () => tr.localEulerAngles, v => tr.localRotation = Quaternion.Euler(v));
        private static Tweener Positions(Transform tr, Vector3[] pts, float duration, bool snapping)
            => Offsets(tr, pts, duration, () => tr.localPosition, Snap(v => tr.localPosition = v, snapping));
        private static Tweener Scales(Transform tr, Vector3[] pts, float duration)
            => Offsets(tr, pts, duration, () => tr.localScale, v => tr.localScale = v);

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
            => Eulers(target, PunchPoints(punch, duration, vibrato, elasticity), duration);
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
            => Scales(target, PunchPoints(punch, duration, vibrato, elasticity), duration);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
            => Positions(target, ShakePoints(strength, duration, vibrato, randomness, fadeOut), duration, snapping);
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => target.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
            => Scales(target, ShakePoints(strength, duration, vibrato, randomness, fadeOut), duration);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOPause(this Component target) => DOTween.Pause(target);
    }
}
