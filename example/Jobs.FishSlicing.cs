using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slicing, after the cleaning of the sashimi level: FishSlicePhaseData prepares the
    /// level and the knife, the countdown runs, drags cut the slices, an obstacle passes the knife,
    /// and at the finish the slices drop and the cycle moves on.
    /// </summary>
    public static bool FishSlicing()
    {
        StartLevelWith<FishCleaningPhaseData>();
        var data = PlayUntil<FishSlicePhaseData>();
        if (data == null) return false;
        var phase = UnityEngine.Object.FindObjectOfType<FishSlicePhase>();
        string cut = FishDrags(phase);
        Console.WriteLine(cut);
        return phase.Level.Slices.Any(x => x.IsSelected) && CycleMovesOn(data);
    }

    /// <summary>
    /// After the countdown, three drags up the screen cut the slices; then the slicer's rig carries
    /// the player along the fish to the finish. Returns the slices cut and the obstacles passed.
    /// </summary>
    private static string FishDrags(FishSlicePhase phase)
    {
        Engine.Step(300);
        // The obstacle's jump reaches the knife: its animation's event.
        UnityEngine.Object.FindObjectOfType<SliceObstacle>().SendMessage("OnTheKnife");
        for (int cut = 0; cut < 3; cut++)
        {
            Input.SetMouse(new Vector3(100f, 100f, 0f), true);
            for (int i = 0; i < 20; i++)
            {
                Engine.Step();
                Input.SetMouse(new Vector3(100f, 105f + 5f * i, 0f), true);
            }
            Input.SetMouse(new Vector3(100f, 200f, 0f), false);
            Engine.Step(30);
        }
        var obstacles = phase.SlicePlayer.ObstaclesManager;
        string result = $"{phase.Level.Slices.Count(x => x.IsSelected)} slices cut, {obstacles.PassedCount} obstacles passed the knife (strategies won: {obstacles.IsWin}), result {phase.GetResult()}";
        // The slicer's rig carries the player along the fish to the finish, as the scene's rig does.
        phase.SlicePlayer.transform.position = new Vector3(0f, 30f, 60f);
        return result;
    }
}
