/*
 * On enable, the button pops in and starts an endless countdown that drains only while it is
 * clickable. A click plays a scale-and-wobble sequence, then fires the handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using Random = UnityEngine.Random;

public class RollButton : CustomButton {
    public Sprite[] buttonAnimation;
    protected override void OnEnable() {
        base.OnEnable();
        StartCoroutine(AnimationCoroutine());
    }

    void OnDisable() {
        // Kills the tweens targeting this transform and completes them, so a disable mid-animation
        // leaves the final values.
        transform.DOKill(true);
    }

    IEnumerator AnimationCoroutine() {
        while (true) {
            // Integer range 0 to 9. If the result is 0, the inner loop is skipped and the next
            // round starts after one frame.
            float time = Random.Range(0, 10);
            while (time > 0) {
                // The countdown pauses while the button is not clickable, but the coroutine still
                // yields every frame.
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

        // Dips to 0.8, then returns to 1 and holds there for 0.2 s. The wobble follows, for 0.84 s
        // in all.
        mySequence.Append(transform.DOScale(0.8f, 0.2f));
        mySequence.Append(transform.DOScale(1.0f, 0.06f));
        mySequence.Append(transform.DOScale(1, 0.2f));

        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 10f), 0.15f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -8f), 0.12f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 7f), 0.08f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 0), 0.03f));
    }
}
