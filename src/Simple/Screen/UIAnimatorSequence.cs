using DG.Tweening;
using UnityEngine;

namespace Simple.Screen
{
    /// <summary>
    /// Plays its keys on its RectTransform, each one as soon as it is added.
    /// </summary>
    public class UIAnimatorSequence : MonoBehaviour
    {
        public void AddKey(KeyElement key)
        {
            var rect = (RectTransform)transform;
            rect.localScale = key.Begin.Scale;
            rect.anchorMin = rect.anchorMax = key.Begin.Anchor;
            rect.anchoredPosition = key.Begin.AnchorPosition;
            DOTween.Sequence().AppendInterval(key.BeginDelay)
                .Append(rect.DOScale(key.End.Scale, key.Duration))
                .Join(rect.DOAnchorPos(key.End.AnchorPosition, key.Duration))
                .Join(DOTween.To(() => rect.anchorMin, a => rect.anchorMin = rect.anchorMax = a, key.End.Anchor, key.Duration));
        }
    }
}
