using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The assets of the decoration, as the project holds them in Unity: the shaker decorators with
/// their inventory items, the box that shows them, and the phase with its mover.
/// </summary>
public static class DecorationParts
{
    /// <summary>A shaker that dives and tilts to sprinkle, as an inventory item with its prefab.</summary>
    public static Inventory.Decorator Shaker(string name)
    {
        var item = ScriptableObject.CreateInstance<Inventory.Decorator>();
        item.name = name;
        item.decoratorPrefab = Engine.BuildAsset(() =>
        {
            var shaker = new GameObject(name, typeof(BoxCollider));
            var decorator = shaker.AddComponent<SprinkleDecorator>();
            Inspector.Set(decorator, "downShakingTime", 0.2f);
            Inspector.Set(decorator, "upShakingTime", 0.2f);
            Inspector.Set(decorator, "diveDistanse", -0.5f);
            Inspector.Set(decorator, "shakeCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            return shaker;
        });
        return item;
    }

    /// <summary>The box: six slots in a row in front of the dish and the reward slot beside them.</summary>
    public static GameObject Box() => Engine.BuildAsset(() =>
    {
        var box = new GameObject("DecorationsBox").AddComponent<DecorationsBox>();
        var slots = new Transform[6];
        for (int i = 0; i < slots.Length; i++)
            slots[i] = Child(box.gameObject, "Slot" + i, new Vector3(-5f + 2f * i, 0f, -4f));
        Inspector.Set(box, "decoratorsPositions", slots);
        Inspector.Set(box, "rewardDecorationPosition", Child(box.gameObject, "RewardSlot", new Vector3(7f, 0f, -4f)));
        return box.gameObject;
    });

    /// <summary>The phase as DecorationPhaseData instantiates it: its box, its decorators and its mover (off until it holds one).</summary>
    public static DecorationPhase Phase(List<Inventory.Decorator> decorators) => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(DecorationPhase)).AddComponent<DecorationPhase>();
        var mover = Child(phase.gameObject, "DecoratorMover", Vector3.zero).gameObject.AddComponent<DecoratorMover>();
        mover.enabled = false;
        Inspector.Set(mover, "startPosition", mover.transform);
        Inspector.Set(mover, "boundingSphereRadius", 3f);
        Inspector.Set(mover, "speed", 1f);
        Inspector.Set(phase, "decorationsBoxPrefab", Box());
        Inspector.Set(phase, "decoratorMover", mover);
        phase.SetDecorators(decorators, Shaker("GoldShaker"));
        return phase;
    });

    private static Transform Child(GameObject parent, string name, Vector3 position)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent.transform, false);
        child.localPosition = position;
        return child;
    }
}
