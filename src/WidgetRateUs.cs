using UnityEngine;

/// <summary>
/// The rate-us popup that the star rating row sits on; shown and hidden with its object.
/// </summary>
public class WidgetRateUs : MonoBehaviour, IScreenElement
{
}
