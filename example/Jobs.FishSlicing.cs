using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slicing as the game's cycle runs it: FishSlicePhaseData prepares the level and the
    /// knife, the countdown runs, drags cut the slices, an obstacle passes the knife, and at the
    /// finish the slices drop and the phase completes.
    /// </summary>
    public static bool FishSlicing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = FishSliceParts.Phase();
        var obstacles = phase.SlicePlayer.ObstaclesManager;
        var data = ScriptableObject.CreateInstance<FishSlicePhaseData>();
        Inspector.Set(data, "level", FishSliceParts.Level());
        int sliced = 0;
        bool completed = PlayFishPhase(data, () =>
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
            sliced = phase.Level.Slices.Count(x => x.IsSelected);
            Console.WriteLine($"{sliced} slices cut, {obstacles.PassedCount} obstacles passed the knife (strategies won: {obstacles.IsWin}), result {phase.GetResult()}");
            // The slicer's rig carries the player along the fish to the finish, as the scene's rig does.
            phase.SlicePlayer.transform.position = new Vector3(0f, 30f, 60f);
        });
        return completed && sliced > 0;
    }
}
