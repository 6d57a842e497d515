/*
 * An inventory item asset, made from the asset menu, that holds a person prefab.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Character", menuName = "InventorySystem/Character")]
	public class Character : Item
	{
		public GameObject personPrefab;
	}
}
