// Stand-in for DOTween's shortcuts on engine types (Material, SpriteRenderer, Camera, Light, AudioSource, Rigidbody): each is a DOTween.To on the value, targeted at the object.
using UnityEngine;

namespace DG.Tweening
{
    public static class EngineShortcutExtensions
    {
        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
            => DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration).SetTarget(target);

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
            => DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);



        public static Tweener DOMove(this Rigidbody target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.position, x => target.position = snapping ? new Vector3(Mathf.Round(x.x), Mathf.Round(x.y), Mathf.Round(x.z)) : x, endValue, duration).SetTarget(target);
    }
}
