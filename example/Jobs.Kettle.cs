using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The kettle phase as the level runs it (Prepare, Execute, then CompletePhase): holding pours,
    /// the bar fills up to the overheat, and the kettle leaves.
    /// </summary>
    public static bool Kettle()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = KettleNoodleParts.KettlePhaseData();
        bool completed = false;
        phase.Completed = () => completed = true;
        var level = ScriptableObject.CreateInstance<LevelData>();
        Inspector.Set(level, "levelStages", new List<GamePhase> { phase });
        phase.Prepare(level);
        phase.Execute();
        var bar = UnityEngine.Object.FindObjectOfType<PhaseProgressBar>();
        Engine.StepUntil(() => bar.IsProgress, 600);
        var kettle = UnityEngine.Object.FindObjectOfType<Kettle>();
        Input.SetMouse(Vector3.zero, true);
        Engine.Step(20);
        Console.WriteLine($"holding 20 frames: kettle filled {kettle.FillAmount:0.00}, bar {bar.FillAmount:0.00}");
        Engine.StepUntil(() => completed, 600);
        Console.WriteLine($"held on: the fill stopped at the overheat, bar {bar.FillAmount:0.00}; phase completed: {completed}");
        float y = kettle.transform.position.y;
        Engine.Step(60);
        Console.WriteLine($"the kettle left: up {kettle.transform.position.y - y:0.0}");
        return completed && bar.FillAmount > 0.89f && kettle.transform.position.y > y + 2f;
    }
}
