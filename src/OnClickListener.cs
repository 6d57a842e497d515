using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The screen's touch area: tells its listeners of each press (true) and release (false).
/// </summary>
public class OnClickListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static UnityEvent<bool> OnClickEvent = new UnityEvent<bool>();

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClickEvent.Invoke(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnClickEvent.Invoke(false);
    }
}
