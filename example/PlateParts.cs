using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The assets of the plate switch, as the project holds them in Unity: the plates with their
/// inventory items, and the phase with the shelf and the table.
/// </summary>
public static class PlateParts
{
    public static Inventory.Plate Plate(string name, bool byReward = false)
    {
        var item = ScriptableObject.CreateInstance<Inventory.Plate>();
        item.name = name;
        item._isByReward = byReward;
        item.platePrefab = Engine.BuildAsset(() =>
        {
            var plate = new GameObject(name).AddComponent<Plate>();
            var effect = new GameObject("RewardEffect").AddComponent<PlateRewardEffect>();
            effect.transform.SetParent(plate.transform, false);
            Inspector.Set(effect, "_effect", new GameObject("Sparkles"));
            ((GameObject)Inspector.Get<GameObject>(effect, "_effect")).transform.SetParent(effect.transform, false);
            Inspector.Set(plate, "_rewardDisplay", effect);
            Inspector.Set(plate, "_yCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f)));
            Inspector.Set(plate, "_scaleCurve", AnimationCurve.Linear(0f, 0f, 1f, 1f));
            return plate.gameObject;
        });
        return item;
    }

    /// <summary>The shelf of three places at the back, the table in front.</summary>
    public static PlateSwitchPhase Phase(List<Inventory.Plate> plates) => Engine.BuildAsset(() =>
    {
        var phase = new GameObject(nameof(PlateSwitchPhase)).AddComponent<PlateSwitchPhase>();
        var shelf = new Transform[3];
        for (int i = 0; i < shelf.Length; i++)
            shelf[i] = Child(phase.gameObject, "Shelf" + i, new Vector3(-3f + 3f * i, 2f, 6f));
        Inspector.Set(phase, "shelfPositions", shelf);
        Inspector.Set(phase, "endPoint", Child(phase.gameObject, "Table", new Vector3(0f, 0f, 0f)));
        Inspector.Set(phase, "plates", plates);
        return phase;
    });

    /// <summary>The plate switch of a level: white, blue and a gold one for an ad.</summary>
    public static PlateSwitchPhaseData Data()
    {
        var data = ScriptableObject.CreateInstance<PlateSwitchPhaseData>();
        Inspector.Set(data, "phasePrefab", Phase(new List<Inventory.Plate> { Plate("White"), Plate("Blue"), Plate("Gold", true) }));
        return data;
    }

    private static Transform Child(GameObject parent, string name, Vector3 position)
    {
        var child = new GameObject(name).transform;
        child.SetParent(parent.transform, false);
        child.localPosition = position;
        return child;
    }
}
