using System.Collections.Generic;
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The player's save and the item database, as the scene file holds them; the items are the assets under Resources/Inventory/Items.</summary>
    private static void PartInventory()
    {
        var items = new List<Inventory.Item>
        {
            Item<Inventory.Knife>("ClassicKnife"), Item<Inventory.Plate>("WhitePlate"),
            Item<Inventory.Knife>("GoldenKnife", Inventory.Item.presentTypeEnum.Knife),
            Item<Inventory.Decorator>("MintLeaf"), Item<Inventory.Grater>("SteelGrater"),
            FishCleaningParts.Item(),
        };
        var starterPack = ScriptableObject.CreateInstance<Inventory.StarterPack>();
        starterPack.items = items.GetRange(0, 2);

        var data = new GameObject("PlayerData").AddComponent<PlayerData>();
        var isNewGame = new PlayerPrefsData<bool>();
        Inspector.Set(isNewGame, "m_Value", true);
        data.isNewGame = isNewGame;

        var database = new GameObject("Database").AddComponent<Database>();
        Inspector.Set(database, "starterPack", starterPack);
        Inspector.Set(database, "items", items);
    }

    private static T Item<T>(string name, Inventory.Item.presentTypeEnum presentType = default) where T : Inventory.Item
    {
        // An asset is made once and stays registered, as the game's assets ship with it.
        string path = "Inventory/Items/" + name.ToLower();
        if (Resources.Load<T>(path) is T shipped) return shipped;
        var item = ScriptableObject.CreateInstance<T>();
        item.name = name;
        item.presentType = presentType;
        item.presentPrefab = Engine.BuildAsset(() => new GameObject(name + "Model"));
        Resources.Register(path, item);
        return item;
    }
}
