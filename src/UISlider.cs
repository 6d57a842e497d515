using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The nigiri level's slider: shows how full the tube is, and the judge area (min, max in 0..1)
/// where stopping it is perfect.
/// </summary>
public class UISlider : MonoBehaviour
{
    [SerializeField] private Slider slider;

    public Vector2? m_JudgeArea = new Vector2(0.4f, 0.6f);

    public float Value
    {
        get => slider.value;
        set => slider.value = value;
    }

    public void ActivesUIObject()
    {
        gameObject.SetActive(true);
        slider.value = 0;
    }
}
