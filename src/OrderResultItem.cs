/*
 * Holds the two images of an order result entry: the order phase sprite is set on initialization,
 * and the smile sprite can be swapped later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OrderResultItem : MonoBehaviour
{
    [SerializeField] private Image _orderPhaseImage;
    [SerializeField] private Image _smilePhaseImage;

    public Image OrderPhaseImage => _orderPhaseImage;
    public Image SmilePhaseImage => _smilePhaseImage;

    void Start()
    {
        
    }

    public void InitializeWithPhaseSprite(Sprite orderPhase)
    {
        _orderPhaseImage.sprite = orderPhase;
    }

    public void UpdateSmileSprite(Sprite smile)
    {
        _smilePhaseImage.sprite = smile;
    }
}
