using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish slices' serving, last phase of the sashimi level: FishSliceSurvingPhaseData
    /// prepares and launches the scene's phase (the camera tilts), the sauce's pieces are waited
    /// out, their bodies go onto the plate, the camera turns top-down and the level is done.
    /// </summary>
    public static bool FishServing()
    {
        StartLevelWith<FishCleaningPhaseData>();
        var data = PlayUntil<FishSliceSurvingPhaseData>();
        if (data == null) return false;
        Console.WriteLine($"prepared: camera tilted to {Camera.main.transform.eulerAngles}");
        var plate = Inspector.Get<GameObject>(UnityEngine.Object.FindObjectOfType<FishSliceSurvingPhase>(), "plate");
        Engine.StepUntil(() => plate.transform.childCount == 2, 300);
        Engine.Step(40);
        Vector3 angles = Camera.main.transform.eulerAngles;
        Console.WriteLine($"{plate.transform.childCount} slices on the plate; camera turned to {angles}");
        return plate.transform.childCount == 2 && Mathf.Abs(angles.x - 90f) < 0.5f && CycleMovesOn(data);
    }
}
