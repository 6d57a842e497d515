/*
 * An inventory item asset that holds four prefabs: one for the cut phase and three for fish
 * slicing, cleaning and cutting.
 */
using UnityEngine;

namespace Inventory
{
	[CreateAssetMenu(fileName = "New Knife", menuName = "InventorySystem/Knife")]
	public class Knife : Item
	{
		public GameObject cutPhasePrefab;
		public GameObject fishSlicingPhasePrefab;
		public GameObject fishCleaningPhasePrefab;
		public GameObject fishCutPrefab;
	}
}
