/*
 * Inspector-configured star rating row that holds a star limit, lit and dark star sprites, a rate
 * button, a WidgetRateUs reference and the StarDisplay objects that make up the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSwitcherDisplay : MonoBehaviour
{
    [SerializeField] private int _starsLimit;

    [SerializeField] private Sprite _lightStar;

    [SerializeField] private Sprite _darkStar;

    [SerializeField] private Button _rateButton;

    [SerializeField] private WidgetRateUs widgetRateUs;

    [SerializeField] private StarDisplay[] _starButtons;

    private void Awake()
    {
    }

    public void UpdateStars(int length)
    {
    }

    private void QuickOpenUrl(int length)
    {
    }

    private void UpdateRateUsButton(int starCount)
    {
    }

    private void OpenUrl()
    {
    }

    private void Close()
    {
    }
}
