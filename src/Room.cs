/*
 * Holds a room's camera and items, and passes each button or clearing call on to every RoomItem in
 * its serialized array. While it is enabled, it listens to PlayerData's money and refreshes all
 * item buttons on each change, so the buttons follow the player's balance.
 */
using System.Linq;
using UnityEngine;

public class Room : MonoBehaviour
{
	[SerializeField] private Camera eye;

	[SerializeField] private int _tutorialTableId;

	[SerializeField] private Transform[] _upgradeEffectTransform;

	[SerializeField] private RoomItem[] roomItems;

	public Transform[] UpgradeEffectTransform;

	public Camera Eye => eye;

	public RoomItem[] RoomItems => roomItems;

	public int TutorialTableId => _tutorialTableId;

	private void OnEnable()
	{
		PlayerData.Instance.money.OnChange += OnChangeMoney;
	}

	private void OnDisable()
	{
		// On a scene's unload PlayerData may be gone first.
		if (PlayerData.Instance != null)
			PlayerData.Instance.money.OnChange -= OnChangeMoney;
	}

	private void OnChangeMoney(int money)
	{
		UpdateAllButtons();
	}

	public void SetButtons()
	{
		foreach (RoomItem item in roomItems)
		{
			item.SetUpgradeButton();
		}
	}

	public void ClearRoom()
	{
		foreach (RoomItem item in roomItems)
		{
			item.Clear();
		}
	}

	public void UpdateAllButtons()
	{
		foreach (RoomItem item in roomItems)
		{
			item.UpdateButton();
		}
	}

	public void CloseAllButtons()
	{
		foreach (RoomItem item in roomItems)
		{
			item.CloseButton();
		}
	}

	/// <summary>
	/// Adds up Multiplier over the items whose itemType is listed. With no types given, every item
	/// counts, so items with 1.5 and 2 give 3.5.
	/// </summary>
	public float GetMultiplier(params RoomItem.ItemType[] itemTypes)
	{
		return roomItems.Where(item => itemTypes.Length == 0 || itemTypes.Contains(item.itemType)).Sum(item => item.Multiplier);
	}
}
