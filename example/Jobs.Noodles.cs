using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The noodles, as the level cycle runs them after the nigiri: the stove shows, holding
    /// squeezes noodles out of the machine and the bar fills until the dough runs out; the wok
    /// follows as the level job plays it.
    /// </summary>
    public static bool Noodles()
    {
        StartLevelWith<NigiriPhaseData>();
        var data = PlayUntil<NoodlesPhaseData>();
        Engine.Step(5);
        var bar = Inspector.Get<PhaseProgressBar>(UnityEngine.Object.FindObjectOfType<NoodlesMachine>(), "_phaseProgressBar");
        Input.SetMouseButton(Vector3.zero, 2, true);
        Engine.Step(30);
        var noodle = UnityEngine.Object.FindObjectOfType<NoodlePhysic>();
        int links = noodle.CountChain;
        Console.WriteLine($"held 30 frames: {links} noodle links squeezed, bar {bar.FillAmount:0.00}");
        bool completed = CycleMovesOn(data);
        Input.SetMouseButton(Vector3.zero, 2, false);
        Console.WriteLine($"held on: the dough ran out, bar {bar.FillAmount:0.00}");
        return completed && links > 2 && FinishLevel();
    }
}
