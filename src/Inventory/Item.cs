using System.Collections.Generic;
using UnityEngine;

namespace Inventory
{
    [CreateAssetMenu(fileName = "Item", menuName = "Shop/Items")]
    public class StarterPack : ScriptableObject
    {
        /// <summary>
        /// The inspector allows duplicate entries and empty slots in this list.
        /// </summary>
        public List<Item> items;
    }

    /// <summary>
    /// This class has no CreateAssetMenu, so Item assets cannot be made from the Create menu;
    /// StarterPack only references existing ones.
    /// </summary>
    public class Item : ScriptableObject
    {
        public GameObject presentPrefab;

        [Space]
        [Header("Present Params")]
        public string presentName;
        public string presentType;
        public Sprite sprite;
        public Sprite progressSprite;
        public Sprite fillSprite;
        public string presentText;
        public bool isByReward;

        [Header("Ad Reward Params")]
        public string adRewardName;
    }
}
