/*
 * Builds the grating step. PartRubbing puts into the scene the cutter's touch area with three
 * anchor points, the tutorial, the intro, the order with five stepper nodes, a horizontal progress
 * scroll and a hidden take button. RubbingParts makes the food items, the phase asset and the
 * RubbingPhaseData that lists them. Node is the one helper for child points, and the using static
 * import lets RubbingParts call it without the class name. In the phase, the food box and the
 * grater are built fully before they are deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using static MainSceneBuilder;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The grating's scene parts: the touch area that drags the food, the order's steps and progress,
    /// the tutorial hand and the show between steps.
    /// </summary>
    private static void PartRubbing()
    {
        var cutter = new GameObject("CutterArea", typeof(RectTransform)).AddComponent<CutterController>();
        // The two centre points sit behind the area, 5 and 10 units back; the drag target sits
        // half a unit left and half a unit up.
        Inspector.Set(cutter, "centerDistance", Node(cutter.gameObject, "CenterDistance", new Vector3(0f, 0.5f, -5f)));
        Inspector.Set(cutter, "centerHeight", Node(cutter.gameObject, "CenterHeight", new Vector3(0f, 0f, -10f)));
        Inspector.Set(cutter, "dragTarget", Node(cutter.gameObject, "DragTarget", new Vector3(-0.5f, 0.5f, 0f)));

        new GameObject("CybedexTutorial").AddComponent<CybedexTutorial>();
        new GameObject("Intro").AddComponent<Intro.Intro>();
        var order = new GameObject("Order").AddComponent<Order>();
        var steppers = new GameObject("Steppers").AddComponent<Steppers>();
        // Five stepper children, Step0 to Step4, all at the origin.
        for (int i = 0; i < 5; i++) Node(steppers.gameObject, "Step" + i, Vector3.zero);
        var scroll = new GameObject("OrderProgress", typeof(RectTransform)).AddComponent<OrderScrollRect>();
        // The scroll uses its own rect as its viewport.
        scroll.viewport = (RectTransform)scroll.transform;
        scroll.viewport.sizeDelta = new Vector2(100f, 100f);
        scroll.content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
        scroll.content.SetParent(scroll.transform, false);
        // Content 400 wide in a 100 wide viewport leaves 300 to scroll sideways. The heights
        // match, so there is no vertical travel.
        scroll.content.sizeDelta = new Vector2(400f, 100f);
        Inspector.Set(order, "_steppers", steppers);
        Inspector.Set(order, "_scrollRect", scroll);
        var take = new GameObject("TakeButton");
        take.transform.SetParent(order.transform, false);
        // The take button starts hidden under the order.
        take.SetActive(false);
        Inspector.Set(order, "_takeButton", take);
    }

    /// <summary>
    /// Internal so that RubbingParts can reach it. It parents without keeping world values and
    /// returns the transform, not the GameObject.
    /// </summary>
    internal static Transform Node(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent.transform, false);
        child.localPosition = localPosition;
        return child;
    }
}

/// <summary>
/// The grating's assets: the foods to grate (a model worn down toward its cut point, falling in
/// pieces) as draped-food items, and the phase that RubbingPhaseData makes.
/// </summary>
public static class RubbingParts
{
    public static Inventory.DrapedFood Food(string name)
    {
        var item = ScriptableObject.CreateInstance<Inventory.DrapedFood>();
        item.name = name;
        // The prefab is built once per item, on each call to Food, and uses name for both the
        // object and its piece.
        item.foodPrefab = Engine.BuildAsset(() =>
        {
            var food = new GameObject(name).AddComponent<Rubbing.Food>();
            var model = new GameObject("Model", typeof(MeshRenderer)).transform;
            model.SetParent(food.transform, false);
            model.localPosition = new Vector3(0f, 1f, 0f);
            var cut = new GameObject("CutPoint").transform;
            cut.SetParent(food.transform, false);
            // The cut point sits half a unit to the side of the food, and the model one unit up.
            cut.localPosition = new Vector3(0.5f, 0f, 0f);
            var eye = new GameObject("CameraPoint").transform;
            eye.SetParent(food.transform, false);
            eye.localPosition = new Vector3(0f, 5f, -5f);
            Inspector.Set(food, "model", model);
            Inspector.Set(food, "cutPlane", cut);
            Inspector.Set(food, "cameraPoint", eye);
            Inspector.Set(food, "cutLength", 8f);
            Inspector.Set(food, "particles", new GameObject("Crumbs", typeof(ParticleSystem)));
            var piece = new GameObject(name + "Piece", typeof(MeshRenderer));
            // One Part entry whose three prefab slots all hold the same piece object.
            Inspector.Set(food, "foodPieces", new List<Rubbing.Food.Piece> { new Rubbing.Food.Piece { type = Rubbing.Food.PieceType.Part, prefabs = new[] { piece, piece, piece } } });
            return food.gameObject;
        });
        return item;
    }

    /// <summary>
    /// The phase with its order, its own camera, which follows the food on the grater, and its food box
    /// and grater (off until the phase shows them), so that each play has a full box and a fresh grater.
    /// </summary>
    public static GameObject Phase() => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(RubbingPhase)).AddComponent<RubbingPhase>();
        phase.gameObject.AddComponent<RubbingOrder>();
        var camera = new GameObject("RubbingCamera").AddComponent<Camera>();
        camera.transform.SetParent(phase.transform, false);
        Inspector.Set(phase, "_targetCamera", camera);
        // The box sits 3 back under a group object. Its two slots are one unit either side, and
        // the reward slot is 3 to the side.
        var box = Node(Node(phase.gameObject, "=== Boxes===", Vector3.zero).gameObject, "FoodBox", new Vector3(0f, 0f, -3f)).gameObject.AddComponent<FoodBox>();
        Inspector.Set(box, "foodPositions", new[] { Node(box.gameObject, "Slot0", new Vector3(-1f, 0f, 0f)), Node(box.gameObject, "Slot1", new Vector3(1f, 0f, 0f)) });
        Inspector.Set(box, "rewardFoodAnimator", Node(box.gameObject, "RewardSlot", new Vector3(3f, 0f, 0f)).gameObject.AddComponent<Animator>());
        box.gameObject.SetActive(false);

        var grater = Node(Node(phase.gameObject, "=== Graters ===", Vector3.zero).gameObject, "Grater", Vector3.zero).gameObject.AddComponent<Grater>();
        foreach (string part in new[] { "cutPlane", "pointer", "graterPivot" })
            Inspector.Set(grater, part, Node(grater.gameObject, part, Vector3.zero));
        Inspector.Set(grater, "foodPos", Node(grater.gameObject, "FoodPos", new Vector3(0f, 0.5f, 0f)));
        // The cut zone is a thin collider, 6 wide and 0.1 high, half a unit above the grater, at
        // the same height as FoodPos.
        var zone = Node(grater.gameObject, "CutZone", new Vector3(0f, 0.5f, 0f)).gameObject.AddComponent<BoxCollider>();
        zone.size = new Vector3(6f, 0.1f, 1f);
        Inspector.Set(grater, "cutZoneR", zone);
        Inspector.Set(grater, "distanceToGeneratePieces", 2f);
        grater.gameObject.SetActive(false);
        return phase.gameObject;
    });

    /// <summary>The level's grating step, as its asset holds it.</summary>
    public static RubbingPhaseData Data()
    {
        var data = ScriptableObject.CreateInstance<RubbingPhaseData>();
        Inspector.Set(data, "commonFood", new List<Inventory.DrapedFood> { Food("Cucumber"), Food("Carrot") });
        var reward = Food("Ginger");
        // RubbingReward is added after BuildAsset has returned the prefab, so only the Ginger
        // item's prefab carries it and the common foods don't.
        reward.foodPrefab.AddComponent<RubbingReward>();
        Inspector.Set(data, "rewardFood", reward);
        return data;
    }
}
