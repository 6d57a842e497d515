using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gives the mouse to the game as touches (GameEvents) while enabled, after the frame's tweens,
/// so what a touch sets is read by the next frame's updates.
/// </summary>
public class MoveMouseGiver : MonoBehaviour
{
    private Vector2 lastPosition;

    private void LateUpdate()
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
