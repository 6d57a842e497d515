using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gives the mouse to the game as touches (GameEvents) while enabled.
/// </summary>
public class MoveMouseGiver : MonoBehaviour
{
    private Vector2 lastPosition;

    private void Update()
    {
        var eventData = new PointerEventData(EventSystem.current) { position = Input.mousePosition, delta = (Vector2)Input.mousePosition - lastPosition };
        lastPosition = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
            GameEvents.touchStarted?.Invoke(eventData);
        else if (Input.GetMouseButton(0))
            GameEvents.touchMoved?.Invoke(eventData);
        if (Input.GetMouseButtonUp(0))
            GameEvents.touchEnded?.Invoke(eventData);
    }
}
