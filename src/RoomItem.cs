using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RoomItem : MonoBehaviour
{
	public int Level { get; }

	public Boolean IsSetTutorialFinger { get; }

	public GameObject Table { get; }

	public RectTransform UpgradeButtonRect { get; }

	public UpgradeButton UpgradeButton { get; }

	private void OnEnable() { }

	public void RegistrateRoomItem() { }

	public RoomItem.State GetCurrentState() { return default(RoomItem.State); }

	private void SetState() { }

	public void SetUpgradeButton(bool _setTutorialFinger = false) { }

	private void OnClick() { }

	public void ActivateTutorialTouch() { }

	private void SetButtonPos() { }

	public float Multiplier { get; }

	private void UpdateRoomLevel() { }

	private void TryUpgradeItem() { }

	[Button]
	public void UpgradeItem() { }

	private void ShowNotEnoughMoneyText() { }

	private void SetNewMoneyValue(int count) { }

	private void OpenButton() { }

	public void CloseButton() { }

	public void Clear() { }

	private bool IsCurrentStateReward() { return default(Boolean); }

	public void UpdateButton() { }

	public bool IsCanBeUpgraded() { return default(Boolean); }

	[SerializeField]
	private int startItemLevel = default(int);
	[SerializeField]
	public RoomItem.ItemType itemType = default(RoomItem.ItemType);
	[SerializeField]
	private List<RoomItem.State> statePrefabs = default(List<RoomItem.State>);
	[SerializeField]
	private Transform upgradeButtonPosition = default(Transform);
	[SerializeField]
	private UpgradeButton upgradeButtonPrefab = default(UpgradeButton);
	[SerializeField]
	private bool showUpgradeAnimation = default(bool);
	private UpgradeButton upgradeButton = default(UpgradeButton);
	private GameObject stateInstance = default(GameObject);
	private bool _isSetTutorialFinger = default(bool);

	/// <summary>
	/// None is 0, so a serialized itemType that was never set in the Inspector reads as None.
	/// </summary>
	public enum ItemType : int
	{
		None = 0,
		WallFloor = 1,
		Table1 = 2,
		Table2 = 3,
		Table3 = 4,
		Table4 = 5,
		Tree = 6,
		BarTable = 7
	}

	/// <summary>
	/// One purchasable upgrade stage of an item, with its price, income multiplier and points;
	/// serializable so stages can be edited in the Inspector.
	/// </summary>
	[Serializable]
	public struct State
	{
		public GameObject prefab;
		public int price;
		public float multiplier;
		public int points;
		/// <summary>
		/// Marks a stage that is unlocked by watching an ad rather than only by its price.
		/// </summary>
		public bool byReward;
	}
}
