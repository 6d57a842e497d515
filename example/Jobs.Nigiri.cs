using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Nigiri, as the level cycle runs its steps: the machine lays rice along the level; a tap
    /// once the nozzle is over the plate stops it; the plate's covered zones are the result; the
    /// serving then grows a nigiri of that size on its plate. The player's save is past level
    /// 1008, where the game plays the same level again: a tap over the plate's nearer zone, then,
    /// in the level played again, one over its farther zone, and that level completes too.
    /// </summary>
    public static bool Nigiri()
    {
        var nigiri = StartLevelWith<NigiriPhaseData>(from: 1008);
        int near = NigiriTap(nigiri, 0.7f);
        bool servingDone = CycleMovesOn(GameCycle.Instance.CurrentGamePhase);
        var piece = GameObject.Find("Nigiris").transform.Cast<Transform>().FirstOrDefault();
        servingDone &= piece != null;
        Engine.Step(60);
        Console.WriteLine($"served: {piece?.name} grown to {piece?.localScale}");
        bool again = FinishLevel() && GameCycle.Instance.CurrentGamePhase == nigiri;
        int far = again ? NigiriTap(nigiri, 1.2f) : -1;
        return near == 50 && far == 100 && servingDone && FinishLevel();
    }

    /// <summary>Taps once the nozzle is at z; the result once the phase has completed, else -1.</summary>
    private static int NigiriTap(NigiriPhaseData nigiri, float z)
    {
        // The level played before leaves its world at the end of the frame.
        Engine.Step();
        var phase = UnityEngine.Object.FindObjectOfType<NigiriPhase>();
        Engine.StepUntil(() => phase.level.extruder.transform.position.z >= z, 300);
        Console.WriteLine($"rice laid to z {phase.level.extruder.transform.position.z:0.00}; tap");
        Input.SetMouse(Vector3.zero, true);
        Engine.Step();
        Input.SetMouse(Vector3.zero, false);
        bool done = CycleMovesOn(nigiri);
        int result = phase.GetResult();
        Console.WriteLine($"stopped at fill {phase.level.extruder.lastFitPosition:0.00}; calculateNigiri: {result}% of the plate's zones, parts {string.Join(", ", phase.ExtruderShapeData.nigiriParts)}");
        return done ? result : -1;
    }
}
