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

        public List<Item> Items => items;
    }

    /// <summary>
    /// This class has no CreateAssetMenu, so Item assets cannot be made from the Create menu;
    /// StarterPack only references existing ones.
    /// </summary>
    public class Item : ScriptableObject
    {
        public enum presentTypeEnum { None, Mechanic, Knife }

        public GameObject presentPrefab;

        [Space]
        [Header("Present Params")]
        public string presentName;
        public presentTypeEnum presentType;
        public Sprite sprite;
        public Sprite progressSprite;
        public Sprite fillSprite;
        public string presentText;
        public bool isByReward;

        [Header("Ad Reward Params")]
        public string adRewardName;

        [Header("Mechanic Params")]
        public int id;
        public MechanicIngredientType type;

        [Header("Skin Params")]
        public ItemTypes itemTypes;
        /// <summary>
        /// Name of the particle the present opens with.
        /// </summary>
        public string particlePresentTypes;
        public float CoinMultiply = 1f;
        /// <summary>
        /// An extra power: its level and its strength, (0, 0) for none.
        /// </summary>
        public (int, int) haveExtraPower;

        public string ItemName => name;
        public string ItemGuid => name;
        public GameObject ItemModel => presentPrefab;
        public MechanicIngredientType ItemType => type;

        /// <summary>
        /// A copy of the item, to change without touching the asset.
        /// </summary>
        public object Clone()
        {
            return Instantiate(this);
        }

        /// <summary>
        /// Owned while the player's saved inventory lists the item by its name.
        /// </summary>
        public bool Buyed
        {
            get => PlayerData.Instance.inventory.Value.Exists(x => x.name == ItemName);
            set
            {
                var inventory = PlayerData.Instance.inventory;
                inventory.Value.RemoveAll(x => x.name == ItemName);
                if (value)
                    inventory.Value.Add(new PlayerData.Item { name = ItemName });
                inventory.Save();
            }
        }

        [Header("Food Params")]
        public Rubbing.Food Food;
        /// <summary>
        /// The foods that go with this item (the grater's foods), and the item whose foods a reward
        /// gives.
        /// </summary>
        public List<DrapedFood> DrapedFoods = new List<DrapedFood>();
        public Item RewardFood;
        /// <summary>
        /// How the item shows on its inventory button.
        /// </summary>
        public ItemObject Object = new ItemObject();

        /// <summary>
        /// The items the game's code asks for by name: Kek opens the decoration.
        /// </summary>
        public static class References
        {
            public static Item Kek => Database.Instance.GetItemByName(nameof(Kek));
        }

        [System.Serializable]
        public class ItemObject
        {
            public GameObject drapedObject;
        }
    }
}
