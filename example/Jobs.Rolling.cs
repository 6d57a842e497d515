using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's rolling phase: a finger held on the left of the screen steers the roll along the
    /// level over the ingredient layers until the last good one is rolled up.
    /// </summary>
    public static bool Rolling()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        bool completed = false;
        var phase = RollingParts.Launch(() => completed = true);
        Transform roll = phase.PlayerRoll.transform;
        Console.WriteLine($"rolling started at {roll.position}");
        var touch = new Touch { position = new Vector2(0f, Screen.height / 2f), phase = TouchPhase.Began };
        Input.SetTouches(touch);
        touch.phase = TouchPhase.Stationary;
        for (int i = 0; i < 600 && !completed; i++)
        {
            Engine.Step();
            Input.SetTouches(touch);
        }
        Input.SetTouches(new Touch { position = touch.position, phase = TouchPhase.Ended });
        Engine.Step();
        Console.WriteLine($"roll at {roll.position}; good length {phase.PlayerRoll.TotalLenghtGoodSurfaces:0.00}, bad length {phase.PlayerRoll.TotalLenghtBadSurfaces:0.00}");
        Console.WriteLine($"RollOrder result {phase.RollOrder.GetResult()}; multiplier x{phase.XSystem.Multiplier}");
        Console.WriteLine(completed ? "rolling phase completed" : "rolling phase did not complete");
        return completed;
    }
}
