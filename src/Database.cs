using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Inventory;

public class Database : Singleton<Database>
{
    [SerializeField] private Inventory.StarterPack starterPack;
    [SerializeField] private List<Inventory.Item> items;

    private const string ITEMS_PATH = "Inventory/Items/";
    
    public List<Inventory.Item> Items => items;

    /// <summary>
    /// Only items of exactly type T whose Buyed flag is set.
    /// </summary>
    public List<T> GetInventoryItems<T>() where T : Item
        => GetItemsByType<T>().Where(x => x.Buyed).ToList();

    /// <summary>
    /// The name is lowercased, so asset files under the Items resources folder must have lowercase
    /// names.
    /// </summary>
    public Inventory.Item GetItemByName(string name)
        => Resources.Load<Item>(ITEMS_PATH + name.ToLower());

    /// <summary>
    /// Matches the exact runtime type, so subclasses of T are not included.
    /// </summary>
    public List<T> GetItemsByType<T>() where T : Item
		=> Items.Where(x => x.GetType() == typeof(T)).Cast<T>().ToList();

    /// <summary>
    /// Writes each item with the names of its draped foods, one a line, to the items file.
    /// </summary>
    public void SaveToFile()
        => System.IO.File.WriteAllLines(System.IO.Path.Combine(Application.persistentDataPath, "items.txt"),
            Items.Select(x => x.ItemName + ":" + string.Join(",", x.DrapedFoods.Select(f => f.ItemName))));

    protected override void Setup()
    {
        SetStarterPackItems();
    }

    private void SetStarterPackItems()
    {
        for (int i = 0; i < starterPack.Items.Count; i++)
        {
            var item = starterPack.Items[i];
            // On a first play the whole starter pack is owned; otherwise an item is owned only if
            // saved player data lists it by its item name.
            item.Buyed = GameIsBeingPlayedFirstTime() ? true :
                PlayerData.Instance.inventory.Value.Exists(x => x.name == item.ItemName);
        }
    }

    private bool GameIsBeingPlayedFirstTime() => PlayerData.Instance.isNewGame;
}
