using System.Linq;
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The prefabs of the phases made when their step runs, and the item that opens the decoration
    /// (Kek), in the database and the starter pack.
    /// </summary>
    private static void PartPhasePrefabs()
    {
        var prefabs = new GameObject("PrefabController").AddComponent<PrefabController>();
        var shakers = Enumerable.Range(0, 6).Select(i => DecorationParts.Shaker("Shaker" + i)).ToList();
        Inspector.Set(prefabs, "decorationPhasePrefab", DecorationParts.Phase(shakers).gameObject);
        Inspector.Set(prefabs, "rubbingPhasePrefab", RubbingParts.Phase());
        Inspector.Set(prefabs, "sprinklingPhasePrefab", SprinklingParts.Phase());
        Object.FindObjectOfType<Database>().Items.Add(Item<Inventory.Decorator>("Kek"));
    }
}
