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

    /// <summary>Plays the slicing with a drag of the given pixels a frame; the names of the slices cut and the phase's result, or null when none was cut or the phase did not complete.</summary>
    public static string FishCut(float drag)
    {
        StartLevelWith<FishCleaningPhaseData>();
        var data = PlayUntil<FishSlicePhaseData>();
        if (data == null) return null;
        var phase = UnityEngine.Object.FindObjectOfType<FishSlicePhase>();
        Console.WriteLine(FishDrags(phase, drag));
        string cut = string.Join(", ", phase.Level.Slices.Where(x => x.IsSelected).Select(x => x.name));
        return cut != "" && CycleMovesOn(data) ? $"{cut}, result {phase.GetResult()}" : null;
    }

    /// <summary>
    /// Once the countdown is over, a finger presses and drags (drag pixels a frame, for 20 frames)
    /// to aim the knife and lifts; when a slice has come under the knife, a tap sends the knife
    /// diving along the fish to the finish, where the slices drop. Returns the slices cut and the
    /// obstacles passed.
    /// </summary>
    private static string FishDrags(FishSlicePhase phase, float drag = -5f)
    {
        var counter = Inspector.Get<TMPro.TextMeshPro>(phase.SlicePlayer, "counterLabel");
        Engine.StepUntil(() => counter.text == "0", 600);
        Engine.StepUntil(() => counter.text == "", 120);
        for (int i = 0; i <= 20; i++)
        {
            Input.SetMouse(new Vector3(100f, 200f + drag * i, 0f), true);
            Engine.Step();
        }
        Input.SetMouse(new Vector3(100f, 200f + drag * 20, 0f), false);
        Engine.StepUntil(() => phase.SlicePlayer.CurrentSlice != null, 120);
        Input.SetMouse(new Vector3(100f, 200f + drag * 20, 0f), true);
        Engine.Step();
        Input.SetMouse(new Vector3(100f, 200f + drag * 20, 0f), false);
        Engine.StepUntil(() => !phase.Level.Slices[0].gameObject.activeSelf, 600);
        var obstacles = phase.SlicePlayer.ObstaclesManager;
        return $"knife at {phase.SlicePlayer.KnifeRoot.position}: {string.Join(", ", phase.Level.Slices.Where(x => x.IsSelected).Select(x => $"{x.name} {x.GetResult()}%"))} cut, {obstacles.PassedCount} obstacles passed the knife, result {phase.GetResult()}";
    }
}
