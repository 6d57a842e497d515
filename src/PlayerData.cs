/*
 * Keeps the player's saved state in public PlayerPrefsData fields on one scene object, found by
 * reflection and keyed by field name. The instance set in Awake or found by the Instance getter
 * loads every field through DataManager.json. SaveAll and ClearAll walk the same fields. The
 * entries in roadState count days per sheet.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sirenix.OdinInspector;
using UnityEngine;

public class PlayerData : SerializedMonoBehaviour
{
	public static PlayerData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PlayerData>();
				// Setup runs only here or in Awake, whichever claims _instance first, so a claimed
				// object loads its fields once.
				_instance?.Setup();
			}
			return _instance;
		}
	}

	protected void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			Setup();
		}
	}

	private bool IsActiveSave
	{
		get
		{
			// A second PlayerData in the scene is never the instance, so its Save button stays
			// disabled.
			return _instance == this;
		}
	}

	[Button]
	[EnableIf("IsActiveSave")]
	public void SaveAll()
	{
		foreach (var (_, data) in AllData())
		{
			data.Save();
		}
	}

	[Button]
	public void ClearAll()
	{
		// Deletes the PlayerPrefs key named after each field; the values held in memory are left
		// as they are.
		foreach (var (key, _) in AllData())
		{
			PlayerPrefs.DeleteKey(key);
		}
	}

	/// <summary>
	/// Reads every value back from the save, each under its field's name.
	/// </summary>
	protected void Setup()
	{
		foreach (var (key, data) in AllData())
		{
			data.Load(key, DataManager.json);
		}
	}

	private IEnumerable<(string, IPlayerPrefsData)> AllData()
	{
		// GetFields with no flags returns public fields only, so private fields are never loaded
		// or saved. Renaming a public field changes its key and leaves the old save behind.
		foreach (FieldInfo field in GetType().GetFields())
		{
			if (!typeof(IPlayerPrefsData).IsAssignableFrom(field.FieldType))
			{
				continue;
			}
			// As Unity's serializer does, a value the scene left unset starts at its default.
			if (field.GetValue(this) == null)
			{
				// This needs a parameterless constructor, which PlayerPrefsData has. The iterator
				// is lazy, so this runs only as a caller enumerates it.
				field.SetValue(this, Activator.CreateInstance(field.FieldType));
			}
			yield return (field.Name, (IPlayerPrefsData)field.GetValue(this));
		}
	}

	private static PlayerData _instance;

	public PlayerPrefsData<PlayerSaveData> playerSaveData;

	public PlayerSaveData CurrentPlayerData => playerSaveData.Value;

	public PlayerSaveData.PresentsTemplate presentsDictionary = new PlayerSaveData.PresentsTemplate();

	public PlayerPrefsData<int> level;

	public PlayerPrefsData<int> usualLevel;

	public PlayerPrefsData<bool> isNewGame;

	public PlayerPrefsData<int> money;

	public PlayerPrefsData<List<int>> savedRewardLevels;

	public PlayerPrefsData<int> teaBankMoney;

	public PlayerPrefsData<bool> canCollectTeabank;

	public PlayerPrefsData<int> countOfWatchedRewards;

	public PlayerPrefsData<List<PlayerData.Item>> inventory;

	public PlayerPrefsData<List<PlayerData.RoomItemState>> roomItemsStates;

	public PlayerPrefsData<int> roomPointsCount;

	/// <summary>
	/// The road map of orders: an entry "SheetN" (Stage N) for each sheet begun, and an entry "Day"
	/// (Stage N) for each day on it.
	/// </summary>
	public PlayerPrefsData<List<PlayerData.RoomItemState>> roadState;

	/// <summary>
	/// The days on the road map's last sheet; the day-end rolls a new one onto it.
	/// </summary>
	public int DaysPlayed => roadState.Value.FindAll(x => x.Text.Contains("Day") && x.Stage == Sheet).Count;

	/// <summary>
	/// The Stage of the latest entry whose text contains "Sheet", or 1 when there is none.
	/// </summary>
	private int Sheet => roadState.Value.FindLast(x => x.Text.Contains("Sheet"))?.Stage ?? 1;

	public void HandleOutOfDay()
	{
		// Example: with entries Sheet(1), Day(1) and Sheet(2), the new Day gets Stage 2, and
		// DaysPlayed goes from 0 to 1.
		roadState.Value.Add(new RoomItemState { Text = "Day", Stage = Sheet });
		// Adding to the list bypasses the Value setter, so OnChange does not fire and nothing is
		// written without this call.
		roadState.Save();
	}

	public PlayerPrefsData<PlayerData.CurrentKnife> currentKnife;

	public PlayerPrefsData<PlayerData.Tutorals> tutorials;

	public PlayerPrefsData<PlayerData.Settings> settings;

	public PlayerPrefsData<BattlePass> battlePass;

	[Serializable]
	public class Item
	{
		public string name;
	}

	[Serializable]
	public class RoomItemState
	{
		public RoomItem.ItemType type;

		public int level;

		public string Text;

		public int Stage;
	}

	[Serializable]
	public class CurrentKnife
	{
		public string name;
	}

	[Serializable]
	public class Tutorals
	{
		public bool isShowedSprinkled;

		public bool isShowedRolling;

		public bool isShowedCut;

		public bool isShowedCleaning;

		public bool isShowedFishSlice;

		public bool isShowedRubbing;

		public bool isShowedSwitchPlate;

		public bool isShowedIdleStartScreenFocus;

		public bool isShowedIdleMoneyFocus;

		public bool isShowedIdleTableFocus;

		public bool isShowedIdleMoneyFocusExit;

		public bool isShowedIdleBarFocus;

		public bool isShowedNoodles;

		public bool isShowedWok;

		public bool isShowedMoneyDrag;

		public bool isShowedFishCutting;

		public bool isShowedNigiriHold;

		public bool isShowedNigiriSwipe;
	}

	[Serializable]
	public class Settings
	{
		public bool isSoundEnable;

		public bool isVibrationEnable;

		public bool isFirstRunActivated;
	}
}
