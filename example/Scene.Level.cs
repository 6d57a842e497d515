/*
 * Builds the level-cycle side of the main scene. PartLevel makes eight LevelData assets from phase
 * builders such as RollingParts, PlateParts and Jobs. It hands the same list to GameResources and,
 * as an array, to a single Location in Runtime. It then adds the cycle, menu, sound, report and
 * config objects, the customers' queue, the customer rig and the order table with its tea bank.
 * Level wraps phases into a LevelData with a customer from Customer and good ingredients taken
 * from any rolling phase's layers. GameManager is found with FindObjectOfType, so it must already
 * be in the scene.
 */
using System.Collections.Generic;
using System.Linq;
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
        // NigiriParts.Data gives two phases as a tuple, and both go into the same level, nigiri
        // first.
        var (nigiri, nigiriServing) = NigiriParts.Data();
        var levels = new List<LevelData>
        {
            Level("Salmon roll", RollingParts.Phase(Salmon, Matcha, Cucumber), RollingParts.Cutting(), ServingParts.PhaseData(), Jobs.DecorationData()),
            Level("Salmon sashimi", ScriptableObject.CreateInstance<FishCleaningPhaseData>(), FishSliceParts.Data(), ScriptableObject.CreateInstance<FishSliceSurvingPhaseData>()),
            Level("Plated roll", PlateParts.Data(), Jobs.DecorationData()),
            Level("Cheese soup", RubbingParts.Data(), KettleNoodleParts.KettlePhaseData(),
                NigiriWokParts.SoupStart(), ScriptableObject.CreateInstance<WokSurvingPhaseData>(), ScriptableObject.CreateInstance<WokSurvingFinishPhaseData>()),
            Level("Nigiri and noodles", nigiri, nigiriServing, KettleNoodleParts.NoodlesPhaseData(),
                NigiriWokParts.WokStart(), ScriptableObject.CreateInstance<WokSurvingPhaseData>(), ScriptableObject.CreateInstance<WokSurvingFinishPhaseData>()),
            Level("Spiced roll", RollingParts.Phase(Salmon, Cucumber), RollingParts.Cutting(), ServingParts.PhaseData(), SprinklingParts.Data()),
            Level("Decorated roll", Jobs.DecorationData()),
            Level("Cheese roll", RollingParts.Phase(Cheese, Avocado, Matcha)),
        };
        new GameObject("GameResources").AddComponent<GameResources>().levels = levels;
        var location = ScriptableObject.CreateInstance<Location>();
        location.name = "Sushi bar";
        // ToArray copies the list, but the LevelData objects in it are the same ones GameResources
        // holds, so setting positions later reaches both.
        location.levelContainers = levels.ToArray();
        new GameObject("Runtime").AddComponent<Runtime>().allLocations = new List<Location> { location };

        new GameObject("GameController").AddComponent<GameController>();
        new GameObject("MenuUI").AddComponent<MenuUI>();
        new GameObject("SetupSound").AddComponent<SetupSound>();
        new GameObject("ReportWithTime").AddComponent<ReportWithTime>();
        var cycle = new GameObject("GameCycle").AddComponent<GameCycle>();
        cycle.currentPhaseTransform = new GameObject("CurrentPhase").transform;
        // The places of a level's phase objects, one for all (the fish phases count them).
        levels.ForEach(level => level.positions = new[] { cycle.currentPhaseTransform });
        Inspector.Set(cycle, "personsQueue", Queue());

        new GameObject("ConfigHelper").AddComponent<ConfigHelper>();
        // The level's own object, which rates the dish when no rolling level is out.
        new GameObject("Level").AddComponent<LevelObject>();
        var customer = new GameObject("Customer").AddComponent<CustomerController>();
        var body = new GameObject("Body");
        body.transform.SetParent(customer.transform, false);
        Inspector.Set(customer, "body", body.transform);
        // The plate stack sits on the body child, while the health controller sits on the customer
        // object itself.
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
        // Each amount gets one inactive child of the tea bank, named after it (Coins50, Coins150,
        // Coins400), as the only object of that fill level.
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

    /// <summary>A level of the given phases, played one after the other; its customer orders 4 of each of the rolling's good layers.</summary>
    private static LevelData Level(string name, params GamePhase[] phases) => Engine.BuildAsset(() =>
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        level.name = name;
        // The phases are copied into a new list in the order given, which is the order they are
        // played.
        Inspector.Set(level, "levelStages", new List<GamePhase>(phases));
        Inspector.Set(level, "_person", Customer(name));
        // Only rolling phases add ingredients, each with length 4 like a layer strip in
        // RollingParts, and GetComponentsInChildren(true) also finds inactive layers. With Layer
        // marking only Matcha as bad, "Salmon roll" gets Salmon and Cucumber, "Cheese roll" gets
        // Cheese and Avocado, and levels without a rolling phase get none.
        foreach (var rolling in phases.OfType<RollingPhaseData>())
            foreach (var layer in Inspector.Get<GameObject>(rolling, "_levelPrefab").GetComponentsInChildren<ComplexSurface>(true).Where(x => !x.IsBad))
                level.GoodIngredients.Add(new LevelData.GoodIngredient { _ingredientType = layer.IngredientType, _length = 4f });
        return level;
    });

    /// <summary>The customers' line at the counter, three long, coming from the door on the left.</summary>
    private static PersonsQueue Queue()
    {
        var queue = new GameObject("PersonsQueue").AddComponent<PersonsQueue>();
        // The start lies at z 6 and the door at (-8, 0, 8). Both are scene roots rather than
        // children of the queue.
        var start = new GameObject("QueueStart").transform;
        start.position = new Vector3(0f, 0f, 6f);
        var door = new GameObject("Door").transform;
        door.position = new Vector3(-8f, 0f, 8f);
        Inspector.Set(queue, "_queueStartPosition", start);
        Inspector.Set(queue, "_exitPosition", door);
        Inspector.Set(queue, "_queueOffset", 1.5f);
        Inspector.Set(queue, "_personsInQueue", 3);
        Inspector.Set(queue, "_personPositions", new[] { door });
        return queue;
    }

    /// <summary>A customer with an emoji over its head for each way it can like the order.</summary>
    private static Person Customer(string level) => Engine.BuildAsset(() =>
    {
        // The Animator and MeshRenderer added here are the ones the fields set below point at.
        var person = new GameObject("Customer of " + level, typeof(Animator), typeof(MeshRenderer)).AddComponent<Person>();
        var emotions = new List<Person.Emotion>();
        // Each of the four emotion types, from dislike to delighted, gets its own emoji child,
        // inactive at start, and an animation trigger named after the enum value, such as "happy".
        foreach (var type in new[] { Person.EmotionType.dislike, Person.EmotionType.lowRating, Person.EmotionType.happy, Person.EmotionType.delighted })
        {
            var emoji = new GameObject("Emoji " + type);
            emoji.transform.SetParent(person.transform, false);
            emoji.SetActive(false);
            emotions.Add(new Person.Emotion { emotionType = type, animationTriggerName = type.ToString(), emotionObjects = new List<GameObject> { emoji }, emotionObjectsMove = new List<GameObject>() });
        }
        Inspector.Set(person, "emotions", emotions);
        Inspector.Set(person, "_animator", person.GetComponent<Animator>());
        Inspector.Set(person, "characterRenderer", person.GetComponent<MeshRenderer>());
        Inspector.Set(person, "_moveDuration", 0.5f);
        Inspector.Set(person, "_spicyEffects", new GameObject[0]);
        return person;
    });
}
