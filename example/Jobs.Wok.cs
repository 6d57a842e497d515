using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The wok's start phase as the level runs it (Prepare, Execute, then CompletePhase): the wok
    /// drops onto the table, a swipe closes it and its foods fall in, and the serving stage starts.
    /// </summary>
    public static bool Wok()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        var phase = ScriptableObject.CreateInstance<WokSurvingStartPhaseData>();
        Inspector.Set(phase, "_dishPrefab", NigiriWokParts.WokDish());
        Inspector.Set(phase, "_greenZone", 0.2f);
        Inspector.Set(phase, "_orangeZone", 0.3f);
        bool completed = false;
        phase.Completed = () => completed = true;
        var level = ScriptableObject.CreateInstance<LevelData>();
        phase.Prepare(level);
        phase.Execute();
        var transformer = TransactionService.Container.Resolve<WokTransformer>();
        Engine.StepUntil(() => transformer.enabled, 300);
        var wok = UnityEngine.Object.FindObjectOfType<Wok>();
        Console.WriteLine($"the wok dropped onto the table at {wok.WokMesh.transform.position}; libra shown: {Inspector.Get<GameObject>(UnityEngine.Object.FindObjectOfType<HUD>(), "libraWidget").activeSelf}");
        Input.SetMouse(new Vector3(100f, 100f, 0f), true);
        Engine.Step();
        Input.SetMouse(new Vector3(300f, 120f, 0f), true);
        Engine.StepUntil(() => completed, 120);
        Input.SetMouse(new Vector3(300f, 120f, 0f), false);
        Engine.Step(10);
        Console.WriteLine($"swiped: the wok closed, phase completed: {completed}; {wok.FoodsInWok.Count} food fell to the wok's bottom (y {wok.FoodsInWok[0].transform.localPosition.y})");
        return completed && wok.FoodsInWok[0].transform.localPosition.y == 0f && ServeWok(level);
    }
}

public static partial class Jobs
{
    /// <summary>
    /// The wok's serving after the start phase: the serving stage, then the finish, which puts the
    /// ordered noodles on the client's plates and sets the wok on the serving plate.
    /// </summary>
    private static bool ServeWok(LevelData level)
    {
        NigiriWokParts.WokFinishLevel();
        var serving = ScriptableObject.CreateInstance<WokSurvingPhaseData>();
        serving.Prepare(level);
        serving.Execute();
        var finishData = ScriptableObject.CreateInstance<WokSurvingFinishPhaseData>();
        finishData.Prepare(level);
        finishData.Execute();
        Engine.Step(30);
        var plates = new[] { finishData.Wok.GetComponent<Survivor>().FirstPlateObject, Survivors.Instance.OrderPhaseData.SecondPlateObject };
        Console.WriteLine($"served: noodles on the plates {plates[0].transform.childCount} and {plates[1].transform.childCount}; the wok on the serving plate at {finishData.Wok.transform.position}");
        finishData.Clear();
        return plates[0].transform.childCount == 1 && plates[1].transform.childCount == 1;
    }
}
