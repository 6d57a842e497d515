// Stand-in for DOTween's UI and TextMesh Pro modules: shortcut tweens on Graphic, Image, CanvasGroup, Slider, RectTransform, ScrollRect and text, built on DOTween.To with the target set.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        private static float Snap(float v, bool snapping) => snapping ? Mathf.Round(v) : v;
        private static Vector2 Snap(Vector2 v, bool snapping) => snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;
        private static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
            => DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
            => DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
            => DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
            => DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration).SetTarget(target);

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.value, x => target.value = Snap(x, snapping), endValue, duration).SetTarget(target);

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = Snap(x, snapping), endValue, duration).SetTarget(target);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, Snap(y, snapping)), endValue, duration).SetTarget(target);
        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition3D, x => target.anchoredPosition3D = Snap(x, snapping), endValue, duration).SetTarget(target);
        public static Tweener DOAnchorPos3DX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition3D.x, x => { Vector3 p = target.anchoredPosition3D; p.x = Snap(x, snapping); target.anchoredPosition3D = p; }, endValue, duration).SetTarget(target);
        public static Tweener DOAnchorPos3DY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => DOTween.To(() => target.anchoredPosition3D.y, y => { Vector3 p = target.anchoredPosition3D; p.y = Snap(y, snapping); target.anchoredPosition3D = p; }, endValue, duration).SetTarget(target);



        private static Tweener TextTween(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
        {
            string from = getter() ?? "";
            endValue ??= "";
            float progress = 0f;
            return DOTween.To(() => progress, x =>
            {
                progress = x;
                int n = Mathf.Clamp(Mathf.RoundToInt(x * endValue.Length), 0, endValue.Length);
                setter(endValue.Substring(0, n) + (n < from.Length ? from.Substring(n) : ""));
            }, 1f, duration);
        }
    }
}
