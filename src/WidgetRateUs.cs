using UnityEngine;

/// <summary>
/// The rate-us popup that the star rating row sits on; shown and hidden with its object.
/// </summary>
public class WidgetRateUs : MonoBehaviour, IScreenElement
{
    /// <summary>
    /// The popup is shown, and kept as shown in the save so it is not offered again.
    /// </summary>
    public void SetShowed()
    {
        gameObject.SetActive(true);
        PlayerPrefs.SetInt("RateUsShowed", 1);
    }
}
