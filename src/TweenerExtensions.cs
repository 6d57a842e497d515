using DG.Tweening;

public static class TweenerExtensions
{
    /// <summary>
    /// True while the tween is alive and has at least `time` seconds left before its end.
    /// </summary>
    public static bool IsEndFor(this Tween tween, float time)
    {
        return tween.IsActive() && tween.Elapsed() + time < tween.Duration();
    }
}
