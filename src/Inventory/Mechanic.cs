/*
 * An inventory item asset type that adds no fields to Item.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Mechanic", menuName = "InventorySystem/Mechanic")]
	public class Mechanic : Item
	{
	}
}
