using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shows and hides a part of the UI by fading its CanvasGroup; the object stays active.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class UIHideComponent : MonoBehaviour
{
    [SerializeField] private float duration = 0.25f;

    public void Show(bool immediately)
    {
        Fade(1f, immediately);
    }

    public void Hide(bool immediately)
    {
        Fade(0f, immediately);
    }

    private void Fade(float alpha, bool immediately)
    {
        CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.DOKill();
        if (immediately)
            canvasGroup.alpha = alpha;
        else
            canvasGroup.DOFade(alpha, duration);
    }
}
