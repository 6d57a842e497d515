using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// Pointer handlers tint this Image, which Awake fetches once.
/// </summary>
[RequireComponent(typeof(Image))]
public class CustomButton : MonoBehaviour,
IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    [SerializeField] float scaleOnPress;
    [SerializeField] bool reusable;
    [SerializeField] bool notSetisClickableOnEnable;
    [SerializeField] bool noShowingAnimation;


    public Action OnClickAction;

    protected Image buttonImage;
    protected bool isClickable;

    Tweener buttonScaleTweener;

    public bool IsClickable {
        get {
            return isClickable;
        }
        set {
            isClickable = value;
        }
    }

    protected virtual void Awake() {
        buttonImage = GetComponent<Image>();
    }

    protected virtual void OnEnable() {
        if (!noShowingAnimation) {
            // Completing earlier tweens first keeps a half-played pop-in from fighting this one.
            transform.DOKill(true);
            transform.localScale = Vector3.zero;
            // Grows from zero to full size in 0.3 s, overshooting slightly before settling.
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
    }

    public virtual void Active() {
        isClickable = true;
    }

    public virtual void Disable() {
        isClickable = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        // An unclickable button is never tinted by presses.
        if (!IsClickable)
            return;
        buttonImage.color = Color.white;
    }

    public void OnPointerDown(PointerEventData eventData) {
        if (!IsClickable)
            return;
        buttonImage.color = Color.gray;
    }

    public virtual void OnPointerClick(PointerEventData eventData) {
    }

    protected void InvokeOnClickAction() {
        OnClickAction?.Invoke();
    }
}
