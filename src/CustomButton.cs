/*
 * A base UI button that caches its required Image and tints it gray while pressed and white on
 * release, but only while clickable. Unless noShowingAnimation is set, it pops in from zero scale
 * on every enable. Clicks do nothing in the base class: subclasses override OnPointerClick, play
 * their animation and call InvokeOnClickAction, which runs every handler added through Click. The
 * protected isClickable flag is shared with subclasses, which read it to gate their idle
 * coroutines.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using DG.Tweening;
using TMPro;

[RequireComponent(typeof(Image))]
public class CustomButton : MonoBehaviour,
IPointerDownHandler, IPointerUpHandler, IPointerClickHandler {
    [SerializeField] float scaleOnPress;
    [SerializeField] bool reusable;
    [SerializeField] bool notSetisClickableOnEnable;
    [SerializeField] bool noShowingAnimation;
    [SerializeField] RectTransform vision;
    [SerializeField] ButtonVisual visual;


    /// <summary>
    /// A multicast delegate, so each Click call appends another handler, and the same handler added
    /// twice runs twice.
    /// </summary>
    public Action OnClickAction;

    protected Image buttonImage;
    /// <summary>
    /// Starts false, so a plain button ignores presses until Active, Activate(true) or
    /// SetInteractable(true) sets it.
    /// </summary>
    protected bool isClickable;

    Tweener buttonScaleTweener;

    public RectTransform Vision => vision;
    public ButtonVisual Visual => visual;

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
            // Passing true completes any running tweens on the transform before the scale is
            // reset, so a quick re-enable doesn't leave two scale tweens competing.
            transform.DOKill(true);
            transform.localScale = Vector3.zero;
            transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
        }
    }

    public virtual void Active() {
        isClickable = true;
    }

    public virtual void Disable() {
        isClickable = false;
    }

    public void Activate(bool active) {
        if (active)
            Active();
        else
            Disable();
    }

    /// <summary>
    /// This writes the flag directly and skips the virtual Active and Disable, so their subclass
    /// overrides do not run here.
    /// </summary>
    public void SetInteractable(bool interactable) {
        IsClickable = interactable;
    }

    public void SetActive(bool active) {
        gameObject.SetActive(active);
    }

    public void Click(Action action) {
        OnClickAction += action;
    }

    public void OnPointerUp(PointerEventData eventData) {
        if (!IsClickable)
            return;
        // If the button stops being clickable between press and release, this returns early and
        // the gray tint stays.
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
        // With no handlers registered, the null-conditional call does nothing.
        OnClickAction?.Invoke();
    }

    /// <summary>
    /// The button's label, its tinted face and its optional icon.
    /// </summary>
    [Serializable]
    public class ButtonVisual {
        public TMP_Text visual;
        public Image visual2;
        public Image icon;
    }
}
