using DG.Tweening;
using UnityEngine;

namespace Simple.Screen
{
    /// <summary>
    /// Moves its RectTransform between two states, begin and end.
    /// </summary>
    public class UIAnimatorControllerST : MonoBehaviour
    {
        public AnimationSetting begin;
        public AnimationSetting end;
        public float duration = 0.3f;

        /// <summary>
        /// The end state takes the begin state's values, and the RectTransform takes them at once.
        /// </summary>
        public void Begin2End2Physical()
        {
            var rect = (RectTransform)transform;
            end.Scale = rect.localScale = begin.Scale;
            end.Anchor = rect.anchorMin = rect.anchorMax = begin.Anchor;
            end.AnchorPosition = rect.anchoredPosition = begin.AnchorPosition;
        }

        public void AnimationTo(AnimationSetting setting)
        {
            var rect = (RectTransform)transform;
            rect.DOScale(setting.Scale, duration);
            rect.DOAnchorPos(setting.AnchorPosition, duration);
            DOTween.To(() => rect.anchorMin, a => rect.anchorMin = rect.anchorMax = a, setting.Anchor, duration);
        }
    }
}
