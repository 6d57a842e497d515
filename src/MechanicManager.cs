using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// The mechanic progress: the stages whose items the player opens one after another, the
/// silhouettes shown before an item opens, and the progress already shown, kept in the JSON save.
/// </summary>
public class MechanicManager : SerializedMonoBehaviour
{
	public static MechanicManager instance;

	public static readonly List<int> MechanicPersents = new List<int> { 0, 25, 50, 75, 100 };

	[SerializeField] private Progress mechanicProgress;
	[SerializeField] private Dictionary<MechanicIngredientType, Sprite> siluetSpriteAssets;

	public Progress MechanicProgress => mechanicProgress;

	public Dictionary<MechanicIngredientType, Sprite> SiluetSpriteAssets => siluetSpriteAssets;

	public MechanicPlayerData PlayerMechanicData
		=> DataManager.json.GetMy<MechanicPlayerData>(DataKeysJSON.MECHANIC_DATA) ?? new MechanicPlayerData();

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Records that the progress toward the item was shown.
	/// </summary>
	public MechanicPlayerData RemakePlayerMechanicData(MechanicPlayerData data, Inventory.Item item)
	{
		if (!data.progressIncreasing.Contains(item.id))
			data.progressIncreasing.Add(item.id);
		return data;
	}

	[Serializable]
	public class Progress
	{
		public List<Stage> stages;

		/// <summary>
		/// The stage whose item the player has not opened yet (the last once all are open), and the
		/// stage before it.
		/// </summary>
		public Data GetMechanicData()
		{
			int index = stages.FindIndex(x => !Database.Instance.GetItemByName(x.item).Buyed);
			if (index < 0)
				index = stages.Count - 1;
			return new Data { prevStage = stages[Mathf.Max(index - 1, 0)], currentStage = stages[index] };
		}
	}

	public class Data
	{
		public Stage prevStage;
		public Stage currentStage;
	}

	/// <summary>
	/// One stage of the progress: the name of the item it opens.
	/// </summary>
	[Serializable]
	public class Stage
	{
		public string item;
	}

	[Serializable]
	public class MechanicPlayerData
	{
		public List<int> progressIncreasing = new List<int>();
	}
}
