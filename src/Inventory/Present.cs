/*
 * An inventory item asset type, made from the asset menu, that adds no fields.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Present", menuName = "InventorySystem/Present")]
	public class Present : Item
	{
	}
}
