/*
 * On enable, the button pops in and starts an endless countdown of 0 to 9 seconds, drained only
 * while it is clickable. A click squashes the button vertically, wobbles it and then fires the
 * handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using Random = UnityEngine.Random;

public class WokButton : CustomButton {
    public Sprite[] buttonAnimation;

    protected override void OnEnable() {
        base.OnEnable();

        StartCoroutine(AnimationCoroutine());
    }

    void OnDisable() {
        transform.DOKill(true);
    }

    IEnumerator AnimationCoroutine() {
        while (true) {
            float time = Random.Range(0, 10);
            while (time > 0) {
                // Time counts only while clickable, and the coroutine still yields every frame.
                if (isClickable) {
                    time -= Time.deltaTime;
                }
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
        Sequence mySequence = DOTween.Sequence();

        // Only Y is tweened, through 0.9, 1.0 and 0.96 with OutBack, in 0.29 s, followed by a 0.24
        // s wobble.
        mySequence.Append(transform.DOScaleY(0.9f, 0.12f).SetEase(Ease.OutBack));
        mySequence.Append(transform.DOScaleY(1.0f, 0.03f).SetEase(Ease.OutBack));
        // Y ends at 0.96, so the next click starts from there until a re-enable pops the scale
        // back to one.
        mySequence.Append(transform.DOScaleY(0.96f, 0.14f).SetEase(Ease.OutBack));

        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 10f), 0.10f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -8f), 0.07f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 7f), 0.04f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 0), 0.03f));
    }
}
