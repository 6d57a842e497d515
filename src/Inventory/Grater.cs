/*
 * An inventory item asset, made from the asset menu, that holds a grater prefab.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Grater", menuName = "InventorySystem/Grater")]
	public class Grater : Item
	{
		public GameObject graterPrefab;
	}
}
