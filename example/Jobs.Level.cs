using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityPackages.CodeBase.Patterns.EventAggregator;

public static partial class Jobs
{
    /// <summary>
    /// The player taps to start, and the game's cycle plays the levels: each phase of a level in
    /// turn, played like a player would, then the level's finish moves the player on to the next.
    /// </summary>
    public static bool PlayLevels(int count)
    {
        var posted = new List<int>();
        Action<object, GamePhaseEvent> onPhase = (sender, e) => posted.Add(e.GamePhase);
        EventAggregator.Subscribe(onPhase);
        try
        {
            int first = PlayerData.Instance.level;
            Engine.Step();
            Pointer.Click(Inspector.Get<UnityEngine.UI.Button>(UnityEngine.Object.FindObjectOfType<ScreenStartSlice>(), "holdToStartButton").gameObject);
            Console.WriteLine($"tap to start: screen {UIScreens.Instance.CurrentScreen}");
            for (int played = 0; played < count; played++)
            {
                int level = PlayerData.Instance.level;
                LevelData data = GameResources.Instance.levels[level];
                Console.WriteLine($"level {level + 1} \"{data.name}\"");
                for (int i = 0; i < data.LevelStages.Count; i++)
                {
                    GamePhase phase = data.LevelStages[i];
                    if (GameCycle.Instance.CurrentGamePhase != phase) return false;
                    Console.WriteLine($"  phase {i + 1} started: {phase.GetType().Name}");
                    Func<string> result = Result(phase);
                    Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase || PlayerData.Instance.level != level);
                    Console.WriteLine($"  phase {i + 1} done: {result()}");
                }
                if (!Engine.StepUntil(() => PlayerData.Instance.level == level + 1, 600)) return false;
                int next = PlayerData.Instance.level;
                Console.WriteLine($"level {level + 1} finished: money {PlayerData.Instance.money.Value}; next level {next + 1} \"{GameResources.Instance.levels[next].name}\" started");
            }
            Console.WriteLine($"phases posted by the cycle: {string.Join(", ", posted)}");
            return PlayerData.Instance.level == first + count && Engine.Exceptions.Count == 0;
        }
        finally
        {
            EventAggregator.Unsubscribe(onPhase);
        }
    }

    /// <summary>Plays a phase as the player would until it is done.</summary>
    private static void Play(GamePhase phase, Func<bool> done)
    {
        Engine.Step(2);
        if (phase is RollingPhaseData rolling)
        {
            // The player steers the roll along the level, across every layer and off their end.
            Transform roll = rolling.PlayerRoll.transform;
            for (float z = 2.5f; z > -20f && !done(); z -= 0.25f)
            {
                roll.position = new Vector3(0f, 0.3f, z);
                Engine.Step();
            }
        }
        Engine.StepUntil(done, 600);
    }

    /// <summary>How the phase's result reads once it is done, from the parts it plays with.</summary>
    private static Func<string> Result(GamePhase phase)
    {
        if (phase is RollingPhaseData rolling)
        {
            RollOrder order = rolling.RollOrder;
            return () => $"rolled {order.GetResult()} of the order";
        }
        return () => "done";
    }
}
