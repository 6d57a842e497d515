using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The player's touches, raised by MoveMouseGiver, and the start of a game's run.
/// </summary>
public static class GameEvents
{
    public static Action<PointerEventData> touchStarted;
    public static Action<PointerEventData> touchMoved;
    public static Action<PointerEventData> touchEnded;
    public static Action<float> countdown;
    public static Action gameStarted;

    /// <summary>
    /// Waits while the game is out of focus, as it is while a video plays over it.
    /// </summary>
    public static IEnumerator OnVideoClose()
    {
        while (!Application.isFocused)
            yield return null;
    }

    public static void StartGameCountdown(float time) => countdown?.Invoke(time);

    public static void StartGame() => gameStarted?.Invoke();
}
