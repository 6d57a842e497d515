using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Nigiri, as the level runs its steps: the machine lays rice along the level; a tap once the
    /// nozzle is over the plate stops it; the plate's covered zones are the result; the serving
    /// then grows a nigiri of that size on its plate.
    /// </summary>
    public static bool Nigiri()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        GameStateManager.State = GameState.Level;
        var (nigiri, serving) = NigiriParts.Data();
        bool nigiriDone = false, servingDone = false;
        nigiri.Completed = () => nigiriDone = true;
        serving.Completed = () => servingDone = true;
        nigiri.Prepare(null);
        nigiri.Execute();
        var phase = UnityEngine.Object.FindObjectOfType<NigiriPhase>();
        Engine.StepUntil(() => phase.level.extruder.transform.position.z >= 0.7f, 300);
        Console.WriteLine($"rice laid to z {phase.level.extruder.transform.position.z:0.00}: {phase.level.extruder.currentTube.chains.Count} links; tap");
        Input.SetMouse(Vector3.zero, true);
        Engine.Step();
        Input.SetMouse(Vector3.zero, false);
        Engine.StepUntil(() => nigiriDone, 300);
        int result = phase.GetResult();
        var parts = phase.ExtruderShapeData.nigiriParts;
        Console.WriteLine($"stopped at fill {phase.level.extruder.lastFitPosition:0.00}; calculateNigiri: {result}% of the plate's zones, part {parts[0]}; {(nigiriDone ? "nigiri phase completed" : "nigiri phase did not complete")}");
        serving.Prepare(null);
        serving.Execute();
        Engine.StepUntil(() => servingDone, 600);
        Engine.Step(60);
        var piece = GameObject.Find("Nigiris").transform.Cast<Transform>().FirstOrDefault();
        Console.WriteLine($"served: {piece?.name} grown to {piece?.localScale}; {(servingDone ? "serving phase completed" : "serving phase did not complete")}");
        return nigiriDone && servingDone && result == 50 && piece != null;
    }
}
