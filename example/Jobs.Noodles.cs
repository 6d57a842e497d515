using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The noodle phase as the level runs it (Execute, then CompletePhase): the stove shows, holding
    /// squeezes noodles out of the machine and the bar fills until the dough runs out.
    /// </summary>
    public static bool Noodles()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = KettleNoodleParts.NoodlesPhaseData();
        bool completed = false;
        phase.Completed = () => completed = true;
        phase.Prepare(LevelController.Instance.LevelData);
        phase.Execute();
        Engine.Step(5);
        var bar = UnityEngine.Object.FindObjectOfType<PhaseProgressBar>();
        Input.SetMouseButton(Vector3.zero, 2, true);
        Engine.Step(30);
        var noodle = UnityEngine.Object.FindObjectOfType<NoodlePhysic>();
        Console.WriteLine($"held 30 frames: {noodle.CountChain} noodle links squeezed, bar {bar.FillAmount:0.00}");
        Engine.StepUntil(() => completed, 600);
        Console.WriteLine($"held on: the dough ran out, bar {bar.FillAmount:0.00}; phase completed: {completed}");
        phase.Clear();
        Engine.Step();
        return completed && noodle.CountChain > 2;
    }
}
