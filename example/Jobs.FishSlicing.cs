using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slicing, after the cleaning of the sashimi level: FishSlicePhaseData prepares the
    /// level and the knife, the countdown runs, a drag down steers the knife to the second slice,
    /// and at the finish the slices drop and the cycle moves on.
    /// </summary>
    public static bool FishSlicing() => FishCut(-5f) != null;

    /// <summary>Plays the slicing with a drag of the given pixels a frame; the names of the slices cut, or null when none was cut or the phase did not complete.</summary>
    public static string FishCut(float drag)
    {
        StartLevelWith<FishCleaningPhaseData>();
        var data = PlayUntil<FishSlicePhaseData>();
        if (data == null) return null;
        var phase = UnityEngine.Object.FindObjectOfType<FishSlicePhase>();
        Console.WriteLine(FishDrags(phase, drag));
        string cut = string.Join(", ", phase.Level.Slices.Where(x => x.IsSelected).Select(x => x.name));
        return cut != "" && CycleMovesOn(data) ? cut : null;
    }

    /// <summary>
    /// Once the countdown is over, a finger presses and drags (drag pixels a frame, for 20 frames)
    /// while the slices come to the knife, and lifts; then the slicer's rig carries the player
    /// along the fish to the finish. Returns the slices cut and the obstacles passed.
    /// </summary>
    private static string FishDrags(FishSlicePhase phase, float drag = -5f)
    {
        var counter = Inspector.Get<TMPro.TextMeshPro>(phase.SlicePlayer, "counterLabel");
        Engine.StepUntil(() => counter.text == "0", 600);
        Engine.StepUntil(() => counter.text == "", 120);
        Input.SetMouse(new Vector3(100f, 200f, 0f), true);
        for (int i = 1; i <= 60; i++)
        {
            Engine.Step();
            Input.SetMouse(new Vector3(100f, 200f + drag * Math.Min(i, 20), 0f), true);
        }
        Input.SetMouse(new Vector3(100f, 200f + drag * 20, 0f), false);
        Engine.Step(30);
        var obstacles = phase.SlicePlayer.ObstaclesManager;
        string result = $"knife at {phase.SlicePlayer.KnifeRoot.position}: {string.Join(", ", phase.Level.Slices.Where(x => x.IsSelected).Select(x => $"{x.name} {x.GetResult()}%"))} cut, {obstacles.PassedCount} obstacles passed the knife, result {phase.GetResult()}";
        // The slicer's rig carries the player along the fish to the finish, as the scene's rig does.
        phase.SlicePlayer.transform.position = new Vector3(0f, 30f, 60f);
        return result;
    }
}
