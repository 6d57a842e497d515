/*
 * Holds one ingredient bar's UI parts, sprites and timings and exposes them read-only, so that
 * other code can animate the bar. The bar itself only changes its icon and shows or hides its
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ingredient's bar in the order widget: its icon, its fill and the burst when it is hit.
/// </summary>
public class IngredientCollectItem : MonoBehaviour
{
    [SerializeField] private Image ingredientImage;
    [SerializeField] private Slider slider;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private ParticleSystem blastParticle;
    [SerializeField] private Sprite goodFillSprite;
    [SerializeField] private Sprite badFillSprite;
    /// <summary>
    /// These timings are only exposed here; the code that animates the bar reads them.
    /// </summary>
    [SerializeField] private float localAppearTime = 0.3f;
    [SerializeField] private float localFillTime = 1f;

    public Slider Slider => slider;
    public Transform SliderTransform => slider.transform;
    public CanvasGroup CanvasGroup => canvasGroup;
    public ParticleSystem BlastParticle => blastParticle;
    public Sprite GoodFillSprite => goodFillSprite;
    public Sprite BadFillSprite => badFillSprite;
    public float LocalAppearTime => localAppearTime;
    public float LocalFillTime => localFillTime;

    public void SetIngredientSprite(Sprite sprite)
    {
        ingredientImage.sprite = sprite;
    }

    public void SetEnabled(bool enabled)
    {
        // Turning the object off hides the bar and its children, and stops their updates until it
        // is turned on again.
        gameObject.SetActive(enabled);
    }
}
