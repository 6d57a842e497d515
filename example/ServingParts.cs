using Phases.Rolling;
using UnityEngine;

/// <summary>
/// The assets of the rolls' serving, as the project holds them in Unity: the finished dish with
/// its five places, the roll slice that carries its sauce drop, and the serving phase.
/// </summary>
public static class ServingParts
{
    public static readonly string[] Places = { "Base", "Sauce", "Salad", "Kjotleta", "Cheese" };

    public static FinishDish Dish() => Engine.BuildAsset(() =>
    {
        var dish = new GameObject("FinishDish").AddComponent<FinishDish>();
        var shape = new GameObject("Shape");
        shape.transform.SetParent(dish.transform, false);
        shape.SetActive(false);
        Inspector.Set(dish, "_shape", shape);
        for (int i = 0; i < Places.Length; i++)
        {
            var place = new GameObject(Places[i]).transform;
            place.SetParent(dish.transform, false);
            place.localPosition = new Vector3(i - 2f, 0.2f * i, 0f);
            Inspector.Set(dish, "_" + Places[i].ToLower(), place);
        }
        return dish;
    });

    /// <summary>A roll slice: its sauce drop flies with its Mover and leaves a splash where it lands.</summary>
    public static GameObject Slice() => Engine.BuildAsset(() =>
    {
        var slice = new GameObject("RollSlice", typeof(Mover));
        var souce = slice.AddComponent<Souce>();
        Inspector.Set(souce, "_moveDuration", 0.5f);
        Inspector.Set(souce, "_dropEffect", new GameObject("SauceSplash"));
        return slice;
    });

    public static RollsSurvingPhase Phase() => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(RollsSurvingPhase)).AddComponent<RollsSurvingPhase>();
        Inspector.Set(phase, "finishDishPrefab", Dish());
        return phase;
    });

    /// <summary>The level's rolls-serving phase, which makes its serving phase from the prefab.</summary>
    public static RollsSurvingPhaseData PhaseData()
    {
        var data = ScriptableObject.CreateInstance<RollsSurvingPhaseData>();
        Inspector.Set(data, "_rollsSurvingPhasePrefab", Phase());
        return data;
    }

    /// <summary>The rolled dish as the cutting leaves it: its slices in its slicing system, in a row.</summary>
    public static RollingLevelObject CutRoll(int slices)
    {
        var roll = new GameObject("RollingLevelObject").AddComponent<RollingLevelObject>();
        var system = new GameObject("SlicingSystem").AddComponent<SlicingSystem>();
        system.transform.SetParent(roll.transform, false);
        for (int i = 0; i < slices; i++)
            system.Container.Add(Object.Instantiate(Slice(), new Vector3(i, 0f, -3f), Quaternion.identity));
        return roll;
    }

    /// <summary>
    /// The fish serving's scene part: the plate, its collision and default plate, and the sauce
    /// whose children each hold a served piece (grills and the body that goes onto the plate).
    /// </summary>
    public static FishSliceSurvingPhase FishServing(int pieces) => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(FishSliceSurvingPhase)).AddComponent<FishSliceSurvingPhase>();
        foreach (string field in new[] { "plate", "_collision", "_defaultPlate" })
        {
            var part = new GameObject(field);
            part.transform.SetParent(phase.transform, false);
            Inspector.Set(phase, field, part);
        }
        var sauce = new GameObject("Sauce").AddComponent<SouceSurving>();
        sauce.transform.SetParent(phase.transform, false);
        Inspector.Set(sauce, "_delayBetweenSpawnes", 0.1f);
        Inspector.Set(sauce, "_exitDelay", 0.3f);
        for (int i = 0; i < pieces; i++)
        {
            var item = new GameObject("Piece" + i);
            item.transform.SetParent(sauce.transform, false);
            var piece = new GameObject("Slice").AddComponent<DougnaCreator>();
            piece.transform.SetParent(item.transform, false);
            piece.grills = new GameObject("Grills").transform;
            piece.grills.SetParent(piece.transform, false);
            piece.burgerInteractables = new DougnaCreator.BurgerInteractables { body = new GameObject("Body").transform };
            piece.burgerInteractables.body.SetParent(piece.transform, false);
        }
        return phase;
    });
}
