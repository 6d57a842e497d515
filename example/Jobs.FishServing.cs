using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slices' serving as FishSliceSurvingPhaseData runs it (Prepare, then Launch): the
    /// camera tilts, the sauce's pieces are waited out, their bodies go onto the plate and the
    /// camera turns top-down.
    /// </summary>
    public static bool FishServing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = UnityEngine.Object.Instantiate(ServingParts.FishServing(2));
        var plate = Inspector.Get<GameObject>(phase, "plate");
        phase.Prepare();
        Console.WriteLine($"prepared: camera tilted to {Camera.main.transform.eulerAngles}");
        phase.Launch();
        Engine.StepUntil(() => plate.transform.childCount == 2, 300);
        Console.WriteLine($"{plate.transform.childCount} slices on the plate at frame {Time.frameCount}");
        Engine.Step(40);
        Vector3 angles = Camera.main.transform.eulerAngles;
        Console.WriteLine($"camera turned to {angles}");
        return plate.transform.childCount == 2 && Mathf.Abs(angles.x - 90f) < 0.5f;
    }
}
