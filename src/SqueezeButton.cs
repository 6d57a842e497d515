/*
 * On enable, the button pops in and starts an endless loop: it waits a random 0 to 9 seconds of
 * clickable time, then shows each sprite in buttonAnimation on the Image for one frame. The Image
 * keeps the last sprite after the loop. A click plays a scale-and-wobble sequence, then fires the
 * handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using Random = UnityEngine.Random;

public class SqueezeButton : CustomButton {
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
            // If this is 0, the wait is skipped and the sprite flip runs straight away.
            float time = Random.Range(0, 10);
            while (time > 0) {
                if (isClickable) {
                    time -= Time.deltaTime;
                }
                yield return null;
            }

            //Blick
            foreach (Sprite sprite in buttonAnimation) {
                // With an empty array, nothing changes and the existing sprite stays.
                buttonImage.sprite = sprite;
                yield return null;
            }
            // A frame passes each round, even with no sprites and no wait.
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

        // A 0.46 s scale dip back to 1, then a 0.38 s wobble, for 0.84 s in all.
        mySequence.Append(transform.DOScale(0.8f, 0.2f));
        mySequence.Append(transform.DOScale(1.0f, 0.06f));
        mySequence.Append(transform.DOScale(1, 0.2f));

        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 10f), 0.15f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -8f), 0.12f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 7f), 0.08f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 0), 0.03f));
    }
}
