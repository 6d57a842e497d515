using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text drawn on a tutorial sprite: setting _text shows it on the next frame.
/// </summary>
public class TextInSprite : MonoBehaviour
{
    public string _text;

    [SerializeField] private Text label;

    private void Update()
    {
        label.text = _text;
    }
}
