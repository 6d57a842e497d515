/*
 * An inventory item asset that holds a plate prefab with reward and idle flags.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Plate", menuName = "InventorySystem/Plate")]
	public class Plate : Item
	{
		public GameObject platePrefab;
		public bool _isByReward;
		public bool _isOnIdle;
	}
}
