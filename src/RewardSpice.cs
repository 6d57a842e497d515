/*
 * Moves a reward spice, which must have a parent. When the parent sits below local y 0, Awake's
 * ShakeSpice starts a cycle: wait 5 seconds, shake for 0.5 seconds, schedule another wait and run
 * ShakeSpice again. ResetShake stops this component's coroutines and tweens the spice to the
 * pointer over 0.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class RewardSpice : MonoBehaviour
{
    private Tweener tweener;
    private Coroutine shakeCoroutine;

    private void Awake()
    {   
        ShakeSpice();
    }

    private void ShakeSpice()
    {        
        if (!Administrator.Instance.Settings.IsVibrationDisabled)
        {
            MMVibrationManager.TransientHaptic(0.8f, 0.5f, false, this);
        }
        if (transform.parent.localPosition.y < 0)
        {
            // A spice within 0.2 of the world origin on x and y jumps to child 2 of child 0 of its
            // place's slice spice. The parent must have a SlicedSpicesPlace.
            if (Mathf.Abs(transform.position.x) <= 0.2f && Mathf.Abs(transform.position.y) <= 0.2f)
            {
                transform.position = transform.parent.GetComponent<SlicedSpicesPlace>().sliceSpice.transform.GetChild(0).GetChild(2).position;
                CheckTimeForShake();
            }
            else
            {
                CheckTimeForShake();
                // ResetShake stops all coroutines, so the wait started on the line above ends and
                // only the move to the pointer remains.
                ResetShake();
            }
        }
    }

    public void ResetShake()
    {
        StopAllCoroutines();
        // The target is the pointer 200 units in front of the camera, the same depth Flavoring
        // uses for the finger.
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 200f));
        if (tweener != null )
            tweener?.Kill();
        tweener = transform.DOMove(newPosition, 0.5f).SetEase(Ease.InOutSine);
    }

    private void CheckTimeForShake()
    {
        shakeCoroutine = StartCoroutine(CheckTimeForShakeC());
    }

    private IEnumerator CheckTimeForShakeC()
    {
        yield return new WaitForSeconds(5f);
        tweener?.Kill();
        // Shakes up to 2 units on each axis with vibrato 25, replacing any running tween.
        tweener = transform.DOShakePosition(0.5f, new Vector3(2f, 2f, 2f), 25);
        CheckTimeForShake();
        ShakeSpice();
    }
}
