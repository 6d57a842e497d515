using System.Collections.Generic;
using UnityEngine;
using static ComplexSurface.IngredientTypes;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The level cycle: the levels (LevelData assets of the phases in the build) in GameResources
    /// and in Runtime's one location, GameCycle with its phase holder, the menu, the sound setup,
    /// the reports, and the order table with its tea bank.
    /// </summary>
    private static void PartLevel()
    {
        var levels = new List<LevelData> { Level("Salmon roll", RollingParts.Phase(Salmon, Cucumber)), Level("Cheese roll", RollingParts.Phase(Cheese, Avocado, Matcha)),
            Level("Avocado roll", RollingParts.Phase(Avocado, Salmon)) };
        new GameObject("GameResources").AddComponent<GameResources>().levels = levels;
        var location = ScriptableObject.CreateInstance<Location>();
        location.name = "Sushi bar";
        location.levelContainers = levels.ToArray();
        new GameObject("Runtime").AddComponent<Runtime>().allLocations = new List<Location> { location };

        new GameObject("GameController").AddComponent<GameController>();
        new GameObject("MenuUI").AddComponent<MenuUI>();
        new GameObject("SetupSound").AddComponent<SetupSound>();
        new GameObject("ReportWithTime").AddComponent<ReportWithTime>();
        new GameObject("GameCycle").AddComponent<GameCycle>().currentPhaseTransform = new GameObject("CurrentPhase").transform;

        new GameObject("ConfigHelper").AddComponent<ConfigHelper>();
        var customer = new GameObject("Customer").AddComponent<CustomerController>();
        var body = new GameObject("Body");
        body.transform.SetParent(customer.transform, false);
        Inspector.Set(customer, "body", body.transform);
        Inspector.Set(customer, "stack", body.AddComponent<PlateStack>());
        Inspector.Set(customer, "healthController", customer.gameObject.AddComponent<HealthController>());
        var face = customer.gameObject.AddComponent<FaceController>();
        Inspector.Set(face, "expressions", new List<GameObject> { new GameObject("Happy"), new GameObject("Sad") });
        Inspector.Set(customer, "faceController", face);
        Object.FindObjectOfType<GameManager>().customerControllerVisionCamera = new GameObject("CustomerVision").AddComponent<Camera>();

        var table = new GameObject("OrderTable").AddComponent<OrderTable>();
        Inspector.Set(table, "orderAnchor", table.transform);
        table.teaBank = new GameObject("TeaBank", typeof(CanvasGroup)).AddComponent<TeaBank>();
        table.teaBank.transform.SetParent(table.transform, false);
        var fills = new List<TeaBank.FillLevel>();
        foreach (int money in new[] { 50, 150, 400 })
        {
            var coins = new GameObject("Coins" + money);
            coins.transform.SetParent(table.teaBank.transform, false);
            coins.SetActive(false);
            fills.Add(new TeaBank.FillLevel { moneyCount = money, moneyGameObjects = new List<GameObject> { coins } });
        }
        Inspector.Set(table.teaBank, "fillLevels", fills);
        Inspector.Set(table.teaBank, "rewardFX", new GameObject("RewardFX"));
    }

    /// <summary>A level of the given phases, played one after the other.</summary>
    private static LevelData Level(string name, params GamePhase[] phases) => Engine.BuildAsset(() =>
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        level.name = name;
        Inspector.Set(level, "levelStages", new List<GamePhase>(phases));
        return level;
    });
}
