using UnityEngine;

/// <summary>
/// The assets of the rolls' serving, as the project holds them in Unity: the finished dish with
/// its five places, and the serving phase.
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
