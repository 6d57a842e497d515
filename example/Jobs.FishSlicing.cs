using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slicing as FishSlicePhaseData runs it: the level is prepared and launched, the
    /// countdown runs, drags cut the slices, and the player reaches the finish.
    /// </summary>
    public static bool FishSlicing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = FishSliceParts.Phase();
        var obstacles = Inspector.Get<ObstaclesManager>(phase.SlicePlayer, "obstaclesManager");
        var data = ScriptableObject.CreateInstance<FishSlicePhaseData>();
        Inspector.Set(data, "level", FishSliceParts.Level());
        var level = ScriptableObject.CreateInstance<LevelData>();
        level.positions = new[] { phase.transform };
        bool completed = false;
        data.Completed = () => completed = true;
        data.Prepare(level);
        data.Execute();
        Engine.Step(300);
        // The obstacle's jump reaches the knife: its animation's event.
        UnityEngine.Object.FindObjectOfType<SliceObstacle>().SendMessage("OnTheKnife");
        for (int cut = 0; cut < 3 && !completed; cut++)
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
        int sliced = phase.Level.Slices.Count(x => x.IsSelected);
        Console.WriteLine($"{sliced} slices cut, {obstacles.PassedCount} obstacles passed the knife (won: {obstacles.IsWin}), result {phase.GetResult()}");
        // The slicer's rig carries the player along the fish to the finish, as the scene's rig does.
        phase.SlicePlayer.transform.position = new Vector3(0f, 30f, 60f);
        Engine.StepUntil(() => completed, 600);
        Console.WriteLine(completed ? $"phase completed at frame {Time.frameCount}" : "phase not completed");
        return completed && sliced > 0;
    }
}
