using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One ingredient's bar in the collect widget: its icon, its slider with the good and bad fill, and
/// the blast it plays when a bad one is rolled.
/// </summary>
public class IngredientCollectItem : MonoBehaviour
{
    [SerializeField] private Image ingredientImage;
    [SerializeField] private Slider slider;
    [SerializeField] private ParticleSystem blastParticle;
    [SerializeField] private Sprite goodFillSprite;
    [SerializeField] private Sprite badFillSprite;
    [SerializeField] private float localAppearTime = 0.25f;
    [SerializeField] private float localFillTime = 1f;

    public Slider Slider => slider;
    public Transform SliderTransform => slider.transform;
    public CanvasGroup CanvasGroup => GetComponent<CanvasGroup>();
    public ParticleSystem BlastParticle => blastParticle;
    public Sprite GoodFillSprite => goodFillSprite;
    public Sprite BadFillSprite => badFillSprite;
    public float LocalAppearTime => localAppearTime;
    public float LocalFillTime => localFillTime;

    public void SetIngredientSprite(Sprite sprite)
    {
        ingredientImage.sprite = sprite;
    }

    public void SetEnabled(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
    }
}
