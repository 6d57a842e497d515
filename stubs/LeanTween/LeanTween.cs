// Stand-in for LeanTween: LeanScale with setEaseOutBack, setDelay and setOnComplete, run as a linear tween of the DOTween stand-in; cancel stops them.
using System;
using DG.Tweening;
using UnityEngine;

public class LTDescr
{
    private readonly Tweener tween;
    internal LTDescr(Tweener tween) => this.tween = tween;
    public LTDescr setEaseOutBack() { tween.SetEase(Ease.OutBack); return this; }
    public LTDescr setDelay(float delay) { tween.SetDelay(delay); return this; }
    public LTDescr setOnComplete(Action onComplete) { tween.OnComplete(() => onComplete?.Invoke()); return this; }
}

public static class LeanTween
{
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return new LTDescr(DOTween.To(() => t.localScale, v => t.localScale = v, to, time).SetEase(Ease.Linear).SetTarget(gameObject));
    }
}

public static class LeanTweenExtensions
{
    public static LTDescr LeanScale(this GameObject gameObject, Vector3 to, float time) => LeanTween.scale(gameObject, to, time);
}
