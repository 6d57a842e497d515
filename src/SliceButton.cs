/*
 * Records the top part's resting local transform in Awake. A click plays two chained effects: a
 * bubble and line swing, and the top part lifting, settling, then turning and dropping slightly.
 * Handlers fire as soon as these tweens start, without waiting for them. An endless coroutine
 * counts down random clickable time between rounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SliceButton : CustomButton {
    [SerializeField] Image fxLine;
    [SerializeField] RectTransform fxBoubles;
    [SerializeField] RectTransform topImage;
    [SerializeField] RectTransform bottomImage;
    [SerializeField] AnimationCurve animCurve;

    //Default transforms
    Vector3 topButtonPartStartPos;
    Quaternion topButtonPartStartRot;

    protected override void Awake() {
        base.Awake();

        // Captured once, before any tween moves it, so every click measures its offsets from the
        // same rest position.
        topButtonPartStartPos = topImage.transform.localPosition;
        topButtonPartStartRot = topImage.transform.localRotation;
    }

    protected override void OnEnable() {
        base.OnEnable();
        StartCoroutine(AnimationCoroutine());
    }

    void OnDisable() {
        // Only tweens on this transform are stopped; tweens on the fx and top-image children keep
        // running.
        transform.DOKill(true);
    }

    IEnumerator AnimationCoroutine() 
    {
        while (true) {
            // Integer range, so 5 to 19 seconds of clickable time per round.
            float time = Random.Range(5, 20);
            while (time > 0) {
                yield return new WaitWhile(() => !IsClickable);
                time -= Time.deltaTime;
                yield return null;
            }

            //Blick
            yield return null;
        }
    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        Play();
        InvokeOnClickAction();
    }

    void Play() {
        // fxLine is used inside this check, so fxLine has to be assigned whenever fxBoubles is.
        if (fxBoubles) {
            fxBoubles.DOKill(true);
            fxBoubles.localScale = Vector3.one;
            fxBoubles.DOScale(new Vector3(1f, 1f, 1f), 0.8f).SetEase(Ease.Linear);

            // The line rotates to -40 degrees, back to 0, then punches ±10 degrees, each step 0.3
            // s, about 0.9 s in all.
            Tweener tweener = fxLine.rectTransform.DOLocalRotate(Vector3.forward * -40, 0.3f).OnComplete(() => {
                fxLine.rectTransform.DOLocalRotate(Vector3.forward * 0, 0.3f).SetEase(Ease.Flash).
                OnComplete(()=>fxLine.rectTransform.DOPunchRotation(Vector3.forward * 10, 0.3f));
            });
        }
        if (topImage) {
            // The top part rises by (0.05, 0.08) over 0.5 s, returns in 0.2 s, then rotates to -90
            // degrees while moving (-0.02, -0.04) from its position at that moment, both over 0.1
            // s.
            topImage.DOLocalMove(topButtonPartStartPos + new Vector3(0.05f, 0.08f, 0f), 0.5f).OnComplete(() => {
                topImage.DOLocalMove(topButtonPartStartPos, 0.2f).OnComplete(() => {
                    topImage.DOLocalRotate(new Vector3(0, 0, -90f), 0.1f).SetEase(Ease.Linear);
                    topImage.DOLocalMove(topImage.localPosition + new Vector3(-0.02f, -0.04f, 0f), 0.1f);
                });
            });
        }
    }
}
