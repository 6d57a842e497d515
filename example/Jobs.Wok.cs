using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The wok, as the level cycle runs it after the noodles: the wok drops onto the table, a swipe
    /// closes it and its foods fall in; the serving stage starts, and the finish puts the ordered
    /// noodles on the client's plates and sets the wok on the serving plate, which ends the level.
    /// </summary>
    public static bool Wok()
    {
        StartLevelWith<NigiriPhaseData>();
        int level = PlayerData.Instance.level;
        var data = PlayUntil<WokSurvingStartPhaseData>();
        var transformer = TransactionService.Container.Resolve<WokTransformer>();
        Engine.StepUntil(() => transformer.enabled, 300);
        var wok = TransactionService.Container.Resolve<Wok>();
        var survivor = wok.GetComponent<Survivor>();
        var plates = new[] { survivor.FirstPlateObject, Survivors.Instance.OrderPhaseData.SecondPlateObject, Survivors.Instance.OrderPhaseData.ThirdPlateObject };
        int[] before = plates.Select(x => x.transform.childCount).ToArray();
        Console.WriteLine($"the wok dropped onto the table at {wok.WokMesh.transform.position}; libra shown: {Inspector.Get<GameObject>(UnityEngine.Object.FindObjectOfType<HUD>(), "libraWidget").activeSelf}");
        Input.SetMouse(new Vector3(100f, 100f, 0f), true);
        Engine.Step();
        Input.SetMouse(new Vector3(300f, 120f, 0f), true);
        bool completed = CycleMovesOn(data, 120);
        Input.SetMouse(new Vector3(300f, 120f, 0f), false);
        Engine.StepUntil(() => PlayerData.Instance.level == level + 1, 600);
        int[] served = plates.Select((x, i) => x.transform.childCount - before[i]).ToArray();
        Console.WriteLine($"swiped: the wok closed, {wok.FoodsInWok.Count} food fell to its bottom (y {wok.FoodsInWok[0].transform.localPosition.y})");
        bool onPlates = plates.All(x => x.transform.Cast<Transform>().All(noodle => Vector3.Distance(noodle.position, x.transform.position) < 1f));
        Console.WriteLine($"served: noodles put on the plates {string.Join(", ", served)} (each on its plate: {onPlates}); the wok on the serving plate at {wok.transform.position}; next level {PlayerData.Instance.level + 1}");
        return completed && wok.FoodsInWok[0].transform.localPosition.y == 0f && served.SequenceEqual(new[] { 1, 1, 0 }) && onPlates && PlayerData.Instance.level == level + 1;
    }
}
