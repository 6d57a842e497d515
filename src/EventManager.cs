/*
 * Keeps one combined delegate per event id; triggering an id runs the listeners it holds.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide events by id (TriggerAttributes): listeners run when their event is triggered.
/// </summary>
public static class EventManager
{
    private static readonly Dictionary<int, Action> events = new Dictionary<int, Action>();

    public static void StartListening(int eventId, Action listener)
    {
        // A missing id leaves action null, and null plus listener is the listener.
        events.TryGetValue(eventId, out var action);
        events[eventId] = action + listener;
    }

    public static void StopListening(int eventId, Action listener)
    {
        if (events.TryGetValue(eventId, out var action))
            events[eventId] = action - listener;
    }

    public static void TriggerEvent(int eventId)
    {
        // Removing every listener leaves a null entry, hence the null check.
        if (events.TryGetValue(eventId, out var action))
            action?.Invoke();
    }
}
