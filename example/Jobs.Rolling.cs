using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's rolling phase: a tap ends the rolling's tutorial, then a finger held on the left
    /// of the screen steers the roll along the level over the ingredient layers until the last good
    /// one is rolled up, and the cycle moves on.
    /// </summary>
    public static bool Rolling()
    {
        var phase = StartLevelWith<RollingPhaseData>();
        Engine.Step(2);
        Transform roll = phase.PlayerRoll.transform;
        Console.WriteLine($"rolling started at {roll.position}");
        Console.WriteLine(Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase));
        Console.WriteLine($"roll at {roll.position}; good length {phase.PlayerRoll.TotalLenghtGoodSurfaces:0.00}, bad length {phase.PlayerRoll.TotalLenghtBadSurfaces:0.00}");
        Console.WriteLine($"RollOrder result {phase.RollOrder.GetResult()}; multiplier x{phase.XSystem.Multiplier}");
        return phase.PlayerRoll.Mover.IsRollStoped && CycleMovesOn(phase);
    }
}
