/*
 * A reward button that becomes clickable on every enable and then runs two endless coroutines:
 * random punch pulses and a blink overlay that jumps to a random spot. A click plays a
 * squash-and-wobble sequence, then fires the handlers. Unity stops the coroutines on disable, and
 * OnDisable also kills the blink tweens.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using Random = UnityEngine.Random;
using System.Collections.Generic;

public class RewardButton : CustomButton {
    [SerializeField] RectTransform blink;

    protected override void OnEnable() {
        base.OnEnable();
        // Set after base.OnEnable. Active is overridden to do nothing, so enabling is how this
        // button becomes clickable.
        isClickable = true;
        StartCoroutine(Blink());
        StartCoroutine(Pulse());
    }

    void OnDisable() {
        DOTween.Kill(blink);
    }

    /// <summary>
    /// Activate(true) has no effect on this button, but Disable and SetInteractable still change
    /// the flag.
    /// </summary>
    public override void Active() {
        return;
    }

    IEnumerator Pulse() {
        while (true) {
            // The integer overload excludes its maximum, so pulses come every 4 to 11 seconds.
            yield return new WaitForSeconds(Random.Range(4, 12));
            transform.DOKill(true);
            transform.localScale = Vector3.one;
            transform.DOPunchScale(Vector3.one * 0.2f, 0.5f, 2, 1.0f)
                .SetEase(Ease.OutBack);
        }
    }

    IEnumerator Blink() {
        yield return null;
        while (true) {
            float time = Random.Range(5, 20);
            int tries = 10;
            // The loop ends only when both counters run out: at least ten frames, and 5 to 19
            // seconds counted only while clickable, because WaitWhile holds here whenever the
            // button is not clickable.
            while (time > 0 || tries > 0) {
                yield return new WaitWhile(() => !IsClickable);
                time -= Time.deltaTime;
                tries--;
                yield return null;
            }

            //Blick
            yield return StartCoroutine(AnimationCoroutine());
        }
    }

    IEnumerator AnimationCoroutine() {
        blink.DOKill(true);
        Color color = blink.gameObject.GetComponent<Image>().color;

        color.a = 0f;
        blink.gameObject.GetComponent<Image>().color = color;
        yield return null;
        // Moves to a random offset within ±300 on each axis and spins by up to ±359 degrees, both
        // over 0.3 s.
        blink.DOAnchorPos(new Vector2(Random.Range(-300f, 300.0f), Random.Range(-300.0f, 300.0f)), 0.3f);
        blink.DORotate(Vector3.forward * (Random.Range(-360, 360)), 0.3f);
        color.a = 255;
        blink.gameObject.GetComponent<Image>().color = color;
        // A realtime wait, so it is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(0.3f);

        color.a = 255;
        blink.gameObject.GetComponent<Image>().color = color;
    }

    public override void OnPointerClick(PointerEventData eventData) {
        base.OnPointerClick(eventData);
        Play();
        InvokeOnClickAction();
    }

    void Play() {

        Sequence mySequence = DOTween.Sequence();

        // Scale goes 0.8, 1.5, 1 in 0.46 s, then the rotation wobble adds 0.24 s, for about 0.70 s
        // in all.
        mySequence.Append(transform.DOScale(0.8f, 0.2f));
        mySequence.Append(transform.DOScale(1.5f, 0.06f));
        mySequence.Append(transform.DOScale(1, 0.2f));

        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 10f), 0.10f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, -8f), 0.07f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 7f), 0.04f));
        mySequence.Append(transform.DOLocalRotate(new Vector3(0, 0, 0), 0.03f));
    }
}
