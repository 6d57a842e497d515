using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Nigiri, as the level cycle runs its steps: the machine lays rice along the level; a tap
    /// once the nozzle is over the plate stops it; the plate's covered zones are the result; the
    /// serving then grows a nigiri of that size on its plate.
    /// </summary>
    public static bool Nigiri()
    {
        var nigiri = StartLevelWith<NigiriPhaseData>();
        var phase = UnityEngine.Object.FindObjectOfType<NigiriPhase>();
        Engine.StepUntil(() => phase.level.extruder.transform.position.z >= 0.7f, 300);
        Console.WriteLine($"rice laid to z {phase.level.extruder.transform.position.z:0.00}; tap");
        Input.SetMouse(Vector3.zero, true);
        Engine.Step();
        Input.SetMouse(Vector3.zero, false);
        bool nigiriDone = CycleMovesOn(nigiri);
        int result = phase.GetResult();
        Console.WriteLine($"stopped at fill {phase.level.extruder.lastFitPosition:0.00}; calculateNigiri: {result}% of the plate's zones, part {phase.ExtruderShapeData.nigiriParts[0]}");
        bool servingDone = CycleMovesOn(GameCycle.Instance.CurrentGamePhase);
        var piece = GameObject.Find("Nigiris").transform.Cast<Transform>().FirstOrDefault();
        Engine.Step(60);
        Console.WriteLine($"served: {piece?.name} grown to {piece?.localScale}");
        return nigiriDone && servingDone && result == 50 && piece != null && FinishLevel() && UnityEngine.Object.FindObjectOfType<NigiriPhase>() == null;
    }
}
