using System.Collections.Generic;

/// <summary>
/// The inventory: the database's items, each shown by its button.
/// </summary>
public class InventoryController : Singleton<InventoryController>
{
	public Database Container => Database.Instance;

	public Dictionary<Inventory.Item, CustomButton> ItemButtons { get; } = new Dictionary<Inventory.Item, CustomButton>();
}
