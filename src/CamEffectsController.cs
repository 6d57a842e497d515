using DG.Tweening;

/// <summary>
/// The camera's effects: the chromatic aberration eases to its set intensity.
/// </summary>
public class CamEffectsController : Singleton<CamEffectsController>
{
    private Tweener aberrationTweener;

    public float AberrationIntensity { get; private set; }

    public void ChromaticAberration(float intensity, float duration)
    {
        aberrationTweener?.Kill();
        aberrationTweener = DOTween.To(() => AberrationIntensity, x => AberrationIntensity = x, intensity, duration);
    }
}
