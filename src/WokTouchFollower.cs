using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// Once started, the wok turns after the player's finger, sideways drags turning it about y.
/// </summary>
public class WokTouchFollower : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float degreesPerPixel = 0.2f;

    public void StartTransform()
    {
        GameEvents.touchMoved -= Follow;
        GameEvents.touchMoved += Follow;
    }

    private void Follow(PointerEventData touch)
    {
        target.Rotate(0f, touch.delta.x * degreesPerPixel, 0f);
    }

    private void OnDestroy()
    {
        GameEvents.touchMoved -= Follow;
    }
}
