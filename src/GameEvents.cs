using System;
using UnityEngine.EventSystems;

/// <summary>
/// The player's touches, raised by MoveMouseGiver.
/// </summary>
public static class GameEvents
{
    public static Action<PointerEventData> touchStarted;
    public static Action<PointerEventData> touchMoved;
    public static Action<PointerEventData> touchEnded;
}
