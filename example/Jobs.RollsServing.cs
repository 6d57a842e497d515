using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's rolls-serving phase (RollsSurvingPhaseData prepared and executed): the finished dish comes, each slice's sauce
    /// drop flies to its place on the dish and splashes there, then the dish shape shows.
    /// </summary>
    public static bool RollsServing()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        GameManager.Instance.LastRollingDish = ServingParts.CutRoll(3);
        var data = ServingParts.PhaseData();
        bool completed = false;
        data.Completed = () => completed = true;
        data.Prepare(ScriptableObject.CreateInstance<LevelData>());
        data.Execute();
        var phase = data.RollsSurvingPhase;
        Console.WriteLine($"finished dish at {phase.FinishDish.transform.position}");
        var shape = phase.FinishDish.transform.Find("Shape").gameObject;
        var surving = phase.GetComponent<SouceSurving>();
        for (int i = 0; i < 3; i++)
        {
            int slice = i;
            Engine.StepUntil(() => surving.Souces[slice]?.Owner != null, 300);
            Transform splash = phase.FinishDish.transform.GetChild(phase.FinishDish.transform.childCount - 1);
            Console.WriteLine($"slice {i}: sauce landed on the {ServingParts.Places[i]} at {splash.position}");
        }
        Engine.StepUntil(() => shape.activeSelf, 60);
        Console.WriteLine(shape.activeSelf ? "the dish shape shows" : "the dish shape did not show");
        Engine.StepUntil(() => completed, 10);
        Console.WriteLine(completed ? "rolls-serving phase completed" : "rolls-serving phase did not complete");
        return shape.activeSelf && completed;
    }
}
