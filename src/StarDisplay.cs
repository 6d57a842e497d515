/*
 * Per-star UI component that keeps its own id, image and button, plus a link back to a
 * StarSwitcherDisplay that can only be assigned from outside through the write-only property.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarDisplay : MonoBehaviour
{
    private int _starId;

    private StarSwitcherDisplay _starSwitcherDisplay;

    private Image _image;

    private Button _button;

    public StarSwitcherDisplay StarSwitcherDisplay { set => _starSwitcherDisplay = value; }

    public Button Button => _button;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void UpdateStar()
    {
    }

    public void UpdateStarId(int id)
    {
    }

    public void UpdateStarImage(Sprite sprite)
    {
    }
}
