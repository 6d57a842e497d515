/*
 * On each enable, starts an endless yoyo scale on the first child, between 0.9 and 1.05 every 0.5
 * s after a 0.05 s delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Pulse : MonoBehaviour {
    Tween tweener;

    void OnEnable() {
        StartCoroutine(PulseAnimaiton());
    }

    IEnumerator PulseAnimaiton() {
        // Kills the previous loop so that repeated enables do not stack tweens.
        if (tweener != null)
            tweener.Kill();
        Transform target = transform.GetChild(0);
        target.localScale = Vector3.one;
        target.localScale = Vector3.one * 0.9f;
        tweener = target.DOScale(Vector3.one * 1.05f, 0.5f).SetLoops(-1, LoopType.Yoyo)
            .SetEase(Ease.Flash).SetDelay(0.05f);
        yield return null;
    }
}
