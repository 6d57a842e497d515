using Data;
using Objectives;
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

	/// <summary>
	/// Unity calls OnEnable and OnDisable as a pair each time the object is toggled.
	/// </summary>
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void OnChangeMoney(int money)
	{
	}

	public void SetButtons()
	{
	}

	public void ClearRoom()
	{
	}

	public void UpdateAllButtons()
	{
	}

	public void CloseAllButtons()
	{
	}

	/// <summary>
	/// With params, a call passing no item types gets an empty array rather than null.
	/// </summary>
	public float GetMultiplier(params RoomItem.ItemType[] itemType)
	{
		return 0f;
	}
}
