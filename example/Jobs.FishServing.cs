using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slices' serving as the game's cycle runs it: FishSliceSurvingPhaseData prepares and
    /// launches the scene's phase (the camera tilts), the sauce's pieces are waited out, their
    /// bodies go onto the plate, the camera turns top-down and the phase completes.
    /// </summary>
    public static bool FishServing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = UnityEngine.Object.Instantiate(ServingParts.FishServing(2));
        var plate = Inspector.Get<GameObject>(phase, "plate");
        bool completed = PlayFishPhase(ScriptableObject.CreateInstance<FishSliceSurvingPhaseData>(), () =>
            Console.WriteLine($"prepared: camera tilted to {Camera.main.transform.eulerAngles}"));
        Engine.Step(40);
        Vector3 angles = Camera.main.transform.eulerAngles;
        Console.WriteLine($"{plate.transform.childCount} slices on the plate; camera turned to {angles}");
        return completed && plate.transform.childCount == 2 && Mathf.Abs(angles.x - 90f) < 0.5f;
    }
}
