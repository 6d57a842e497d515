using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The home's forge: the item the character has on, shown on its stand, and the items tried.
/// </summary>
public class HomeForge : Singleton<HomeForge>
{
    [SerializeField] private Transform objectRoot;

    public Inventory.Item characterCurrentItem;
    public int currentItemIndex;

    private GameObject shownObject;

    public Database inventory => Database.Instance;

    /// <summary>
    /// The items the player owns, which the forge can put on.
    /// </summary>
    public List<Inventory.Item> ObjectsTried { get; private set; } = new List<Inventory.Item>();

    public void LoadObjectsTried()
    {
        ObjectsTried = inventory.Items.Where(x => x.Buyed).ToList();
    }

    /// <summary>
    /// Shows the current item on the stand, in the slot of the given index.
    /// </summary>
    public void ChangeObject(int index)
    {
        currentItemIndex = index;
        if (shownObject != null)
            Destroy(shownObject);
        shownObject = Instantiate(characterCurrentItem.presentPrefab, objectRoot);
    }

    public void SkinPreview(int index)
    {
        MatResources.Instance.AddSkinPreview(inventory.Items[index]);
    }

    public int IndexOf(Inventory.Item item)
    {
        return inventory.Items.IndexOf(item);
    }
}
