using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's rolls-serving phase, after the rolling and the cutting of its level: the finished
    /// dish comes, each piece's sauce drop flies to its place on the dish and splashes there, then
    /// the dish shape shows.
    /// </summary>
    public static bool RollsServing()
    {
        StartLevelWith<RollingPhaseData>();
        var data = PlayUntil<RollsSurvingPhaseData>();
        var phase = data.RollsSurvingPhase;
        Console.WriteLine($"finished dish at {phase.FinishDish.transform.position}");
        var shape = phase.FinishDish.transform.Find("Shape").gameObject;
        var surving = phase.GetComponent<SouceSurving>();
        int pieces = GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container.Count;
        for (int i = 0; i < pieces; i++)
        {
            int slice = i;
            Engine.StepUntil(() => surving.Souces[slice]?.Owner != null, 300);
            Transform splash = phase.FinishDish.transform.GetChild(phase.FinishDish.transform.childCount - 1);
            Console.WriteLine($"piece {i + 1}: sauce landed on the {ServingParts.Places[i]} at {splash.position}");
        }
        Engine.StepUntil(() => shape.activeSelf, 60);
        Console.WriteLine(shape.activeSelf ? "the dish shape shows" : "the dish shape did not show");
        return shape.activeSelf && CycleMovesOn(data);
    }
}
