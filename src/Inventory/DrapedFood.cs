/*
 * An inventory item asset that holds a food prefab, a list of grater assets, and reward and
 * bonus-level flags.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New DrapedFood", menuName = "InventorySystem/DrapedFood")]
	public class DrapedFood : Item
	{
		public GameObject foodPrefab;
		public List<Grater> withGratersWorks;
		public bool isRewardFood;
		public bool isBonusLevelFood;

		/// <summary>
		/// Returns foodPrefab's transform, so foodPrefab must be assigned.
		/// </summary>
		public Transform DecoratorPrefab => foodPrefab.transform;
	}
}
