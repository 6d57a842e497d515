using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The kettle, as the level cycle runs it in the soup's level: holding pours, the bar fills up
    /// to the overheat, the kettle leaves and the soup's wok is made at its soup, then dropped onto
    /// the table, closed and served as the level job plays it.
    /// </summary>
    public static bool Kettle()
    {
        StartLevelWith<RubbingPhaseData>();
        var data = PlayUntil<KettlePhaseData>();
        var bar = Inspector.Get<PhaseProgressBar>(UnityEngine.Object.FindObjectOfType<KettlePhase>(), "phaseProgressBar");
        Engine.StepUntil(() => bar.IsProgress, 600);
        var kettle = UnityEngine.Object.FindObjectOfType<Kettle>();
        Input.SetMouse(Vector3.zero, true);
        Engine.Step(20);
        Console.WriteLine($"holding 20 frames: kettle filled {kettle.FillAmount:0.00}, bar {bar.FillAmount:0.00}");
        bool completed = CycleMovesOn(data);
        Input.SetMouse(Vector3.zero, false);
        Vector3 soup = kettle.GetComponentInChildren<SoupFill>().transform.position;
        Console.WriteLine($"held on: the fill stopped at the overheat, bar {bar.FillAmount:0.00}");
        var wok = TransactionService.Container.Resolve<Wok>();
        float away = Vector3.Distance(wok.transform.position, soup);
        Console.WriteLine($"the soup's wok made at the kettle's soup, {away:0.00} from it as the kettle leaves");
        float y = kettle.transform.position.y;
        Engine.Step(60);
        float up = kettle.transform.position.y - y;
        Console.WriteLine($"the kettle left: up {up:0.0}");
        var level = GameManager.Instance.CurrentLevelData;
        bool finished = FinishLevel();
        bool filed = level.Result.Platings[0].RedPlates.Contains(wok) && wok.PhaseData.Succeeded;
        Console.WriteLine($"the level cleared: the soup's wok filed as served on a red plate: {filed}");
        return completed && bar.FillAmount > 0.89f && up > 2f && away < 0.5f && finished && filed;
    }

    /// <summary>Plays the level's phases as the level job does until the cycle runs one of type T, which is returned (null if a phase did not complete).</summary>
    public static T PlayUntil<T>() where T : GamePhase
    {
        for (GamePhase phase = GameCycle.Instance.CurrentGamePhase; !(phase is T); phase = GameCycle.Instance.CurrentGamePhase)
        {
            Console.WriteLine($"{phase.GetType().Name}: {Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase)}");
            if (GameCycle.Instance.CurrentGamePhase == phase)
                return null;
        }
        Console.WriteLine($"the cycle runs {typeof(T).Name}");
        return (T)GameCycle.Instance.CurrentGamePhase;
    }
}
