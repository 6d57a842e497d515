// Stand-in for DOTween's shortcuts on engine types (Material, SpriteRenderer, Camera, Light, AudioSource, AudioMixer, Rigidbody): each is a DOTween.To on the value, targeted at the object.
using UnityEngine;
using UnityEngine.Audio;

namespace DG.Tweening
{
    public static class EngineShortcutExtensions
    {
        public static Tweener DOColor(this Material target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
            => DOTween.To(() => target.GetColor(property), x => target.SetColor(property, x), endValue, duration).SetTarget(target);
        public static Tweener DOColor(this Material target, Color endValue, int propertyID, float duration)
            => DOTween.To(() => target.GetColor(propertyID), x => target.SetColor(propertyID, x), endValue, duration).SetTarget(target);
        public static Tweener DOFade(this Material target, float endValue, float duration)
            => DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);
        public static Tweener DOFade(this Material target, float endValue, string property, float duration)
            => DOTween.To(() => target.GetColor(property).a, x => { Color c = target.GetColor(property); c.a = x; target.SetColor(property, c); }, endValue, duration).SetTarget(target);
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
            => DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration).SetTarget(target);
        public static Tweener DOFloat(this Material target, float endValue, int propertyID, float duration)
            => DOTween.To(() => target.GetFloat(propertyID), x => target.SetFloat(propertyID, x), endValue, duration).SetTarget(target);
        public static Tweener DOVector(this Material target, Vector4 endValue, string property, float duration)
            => DOTween.To(() => target.GetVector(property), x => target.SetVector(property, x), endValue, duration).SetTarget(target);
        public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
            => DOTween.To(() => target.mainTextureOffset, x => target.mainTextureOffset = x, endValue, duration).SetTarget(target);
        public static Tweener DOTiling(this Material target, Vector2 endValue, float duration)
            => DOTween.To(() => target.mainTextureScale, x => target.mainTextureScale = x, endValue, duration).SetTarget(target);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
            => DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
            => DOTween.To(() => target.fieldOfView, x => target.fieldOfView = x, endValue, duration).SetTarget(target);
        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
            => DOTween.To(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration).SetTarget(target);
        public static Tweener DOColor(this Camera target, Color endValue, float duration)
            => DOTween.To(() => target.backgroundColor, x => target.backgroundColor = x, endValue, duration).SetTarget(target);
        public static Tweener DONearClipPlane(this Camera target, float endValue, float duration)
            => DOTween.To(() => target.nearClipPlane, x => target.nearClipPlane = x, endValue, duration).SetTarget(target);
        public static Tweener DOFarClipPlane(this Camera target, float endValue, float duration)
            => DOTween.To(() => target.farClipPlane, x => target.farClipPlane = x, endValue, duration).SetTarget(target);

        public static Tweener DOColor(this Light target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static Tweener DOIntensity(this Light target, float endValue, float duration)
            => DOTween.To(() => target.intensity, x => target.intensity = x, endValue, duration).SetTarget(target);
        public static Tweener DOShadowStrength(this Light target, float endValue, float duration)
            => DOTween.To(() => target.shadowStrength, x => target.shadowStrength = x, endValue, duration).SetTarget(target);

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
            => DOTween.To(() => target.volume, x => target.volume = x, Mathf.Clamp01(endValue), duration).SetTarget(target);
        public static Tweener DOPitch(this AudioSource target, float endValue, float duration)
            => DOTween.To(() => target.pitch, x => target.pitch = x, endValue, duration).SetTarget(target);
        public static Tweener DOSetFloat(this AudioMixer target, string floatName, float endValue, float duration)
            => DOTween.To(() => target.GetFloat(floatName, out float v) ? v : 0f, x => target.SetFloat(floatName, x), endValue, duration).SetTarget(target);

        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position, x => target.MovePosition(snapping ? Snap(x) : x), endValue, duration).SetTarget(target);
        public static Tweener DOMoveX(this Rigidbody target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position.x, x => { Vector3 p = target.position; p.x = snapping ? Mathf.Round(x) : x; target.MovePosition(p); }, endValue, duration).SetTarget(target);
        public static Tweener DOMoveY(this Rigidbody target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position.y, x => { Vector3 p = target.position; p.y = snapping ? Mathf.Round(x) : x; target.MovePosition(p); }, endValue, duration).SetTarget(target);
        public static Tweener DOMoveZ(this Rigidbody target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position.z, x => { Vector3 p = target.position; p.z = snapping ? Mathf.Round(x) : x; target.MovePosition(p); }, endValue, duration).SetTarget(target);
        private static Vector3 Snap(Vector3 v) => new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
    }
}
