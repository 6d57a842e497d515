/*
 * An inventory item asset that holds a decorator prefab and flags for reward and bonus-level use.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Decorator", menuName = "InventorySystem/Decorator")]
	public class Decorator : Item
	{
		public GameObject decoratorPrefab;
		public bool isRewardDecorator;
		public bool isBonusLevelDecorator;
	}
}
