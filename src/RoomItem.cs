/*
 * Keeps one room item's upgrade stage in saved player data and shows the prefab and upgrade button
 * for that stage. On enable the item registers a saved state if it has none, then instantiates the
 * prefab for its level. The button sits over the item on the room screen: a first tap opens it,
 * and a tap while it is open tries to buy the next stage with an ad or with money. Each upgrade
 * raises and saves the level, adds the new stage's points, rebuilds the prefab and refreshes the
 * button and idle model.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RoomItem : MonoBehaviour
{
	/// <summary>
	/// The saved stage of the item, an index into statePrefabs.
	/// </summary>
	public int Level => SavedState.level;

	public Boolean IsSetTutorialFinger => _isSetTutorialFinger;

	public GameObject Table => stateInstance;

	public RectTransform UpgradeButtonRect => (RectTransform)upgradeButton.transform;

	public UpgradeButton UpgradeButton => upgradeButton;

	/// <summary>
	/// Searched anew on each read and null until RegistrateRoomItem adds an entry for this type, so
	/// Level and everything built on it need that call first.
	/// </summary>
	private PlayerData.RoomItemState SavedState => PlayerData.Instance.roomItemsStates.Value.Find(state => state.type == itemType);

	private void OnEnable()
	{
		// Registration comes first because SetState reads Level through the saved state.
		RegistrateRoomItem();
		SetState();
	}

	/// <summary>
	/// An item never saved before is saved at its start level.
	/// </summary>
	public void RegistrateRoomItem()
	{
		if (SavedState == null)
		{
			PlayerData.Instance.roomItemsStates.Value.Add(new PlayerData.RoomItemState { type = itemType, level = startItemLevel });
			PlayerData.Instance.roomItemsStates.Save();
		}
	}

	public RoomItem.State GetCurrentState()
	{
		// The level is clamped into the list, e.g. a saved level 5 with 3 stages gives index 2.
		return statePrefabs[Mathf.Clamp(Level, 0, statePrefabs.Count - 1)];
	}

	private void SetState()
	{
		if (stateInstance != null)
		{
			// The old stage object goes first, so only one stage instance stays under the item.
			Destroy(stateInstance);
		}
		GameObject prefab = GetCurrentState().prefab;
		// A stage with no prefab shows nothing and leaves Table null.
		stateInstance = prefab != null ? Instantiate(prefab, transform) : null;
	}

	/// <summary>
	/// The button sits on the room screen over the item; tapping it opens it, tapping it open buys.
	/// </summary>
	public void SetUpgradeButton(bool setTutorialFinger = false)
	{
		if (upgradeButton == null)
		{
			// Made once and parented to the room screen; after Clear the next call makes a new
			// one.
			upgradeButton = Instantiate(upgradeButtonPrefab, UIScreens.Instance.GetElement<ScreenRoom>().transform);
			upgradeButton.Click(OnClick);
			// Taps on the opened form of the button also go to OnClick.
			if (upgradeButton.OpenedButton)
				upgradeButton.OpenedButton.Click(OnClick);
		}
		// The button is placed at the screen point of upgradeButtonPosition as seen by the room's
		// Eye camera.
		SetButtonPos();
		UpdateButton();
		if (setTutorialFinger)
			ActivateTutorialTouch();
	}

	private void OnClick()
	{
		// Any tap during the tutorial ends it, and HideTutorial saves that it was shown.
		if (_isSetTutorialFinger)
		{
			_isSetTutorialFinger = false;
			RoomShower.Instance.HideTutorial();
		}
		if (upgradeButton.isOpened)
		{
			TryUpgradeItem();
			return;
		}
		// Other buttons close first, so only this item's button is open.
		RoomShower.Instance.room.CloseAllButtons();
		OpenButton();
	}

	public void ActivateTutorialTouch()
	{
		_isSetTutorialFinger = true;
		upgradeButton.InTutorialFocus = true;
		OpenButton();
	}

	private void SetButtonPos()
	{
		upgradeButton.transform.position = RoomShower.Instance.room.Eye.WorldToScreenPoint(upgradeButtonPosition.position);
	}

	public float Multiplier => GetCurrentState().multiplier;

	private void UpdateRoomLevel()
	{
		SavedState.level++;
		PlayerData.Instance.roomItemsStates.Save();
		// The points are read after the increment, so they are those of the stage just reached.
		PlayerData.Instance.roomPointsCount.Value += GetCurrentState().points;
	}

	/// <summary>
	/// The next stage is paid with an ad when it is a reward stage, else with its price.
	/// </summary>
	private void TryUpgradeItem()
	{
		if (Level + 1 >= statePrefabs.Count)
			return;
		if (IsCurrentStateReward())
		{
			// The upgrade happens only when the callback reports a reward; no money is taken.
			AdsController.Instance.ShowRewardVideo("room_item_upgrade", itemType.ToString(), rewarded =>
			{
				if (rewarded)
					UpgradeItem();
			});
		}
		else if (IsCanBeUpgraded())
		{
			// Money is taken before UpgradeItem raises the level, so Level + 1 is still the stage
			// bought, e.g. 500 money with price 120 leaves 380.
			SetNewMoneyValue(PlayerData.Instance.money.Value - statePrefabs[Level + 1].price);
			UpgradeItem();
		}
		else
		{
			ShowNotEnoughMoneyText();
		}
	}

	[Button]
	public void UpgradeItem()
	{
		// UpgradeItem skips any payment, so it repeats the last-stage guard itself.
		if (Level + 1 >= statePrefabs.Count)
			return;
		UpdateRoomLevel();
		SetState();
		if (showUpgradeAnimation && stateInstance != null)
			stateInstance.transform.DOPunchScale(Vector3.one * 0.2f, 0.5f);
		UpdateButton();
		Idle.IdleModel.Instance.ModifyUpdate();
		Idle.IdleModel.Instance.IdleProgress.UpdateDisplay(upgradeButton);
	}

	private void ShowNotEnoughMoneyText()
	{
		upgradeButton.ShowNotEnoughMoney();
	}

	private void SetNewMoneyValue(int count)
	{
		PlayerData.Instance.money.Value = count;
	}

	private void OpenButton()
	{
		upgradeButton.OpenButton();
	}

	public void CloseButton()
	{
		if (upgradeButton != null)
			upgradeButton.CloseButton();
	}

	public void Clear()
	{
		if (upgradeButton != null)
			Destroy(upgradeButton.gameObject);
		upgradeButton = null;
	}

	/// <summary>
	/// Whether the stage the button offers (the next one) is had by watching an ad.
	/// </summary>
	private bool IsCurrentStateReward()
	{
		// The bounds test comes first so the index never runs past the list.
		return Level + 1 < statePrefabs.Count && statePrefabs[Level + 1].byReward;
	}

	/// <summary>
	/// The button shows the next stage's price and whether it can be had now; with no stage left it
	/// hides.
	/// </summary>
	public void UpdateButton()
	{
		if (upgradeButton == null)
			return;
		bool hasNext = Level + 1 < statePrefabs.Count;
		upgradeButton.SetActive(hasNext);
		if (!hasNext)
			return;
		upgradeButton.SetLevel(Level + 1);
		upgradeButton.SetPrice(Format.Number(statePrefabs[Level + 1].price));
		// A reward stage shows as Reward whatever the money.
		upgradeButton.SetButtonState(IsCurrentStateReward() ? UpgradeButton.ButtonState.Reward : IsCanBeUpgraded() ? UpgradeButton.ButtonState.Money : UpgradeButton.ButtonState.NoMoney);
	}

	public bool IsCanBeUpgraded()
	{
		// Reward stages count as buyable without money; money stages need money of at least the
		// price, e.g. 120 with price 120 passes.
		return IsCurrentStateReward() || Level + 1 < statePrefabs.Count && PlayerData.Instance.money.Value >= statePrefabs[Level + 1].price;
	}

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
	private UpgradeButton upgradeButton;
	private GameObject stateInstance;
	private bool _isSetTutorialFinger;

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

	[Serializable]
	public struct State
	{
		public GameObject prefab;
		public int price;
		public float multiplier;
		public int points;
		public bool byReward;
	}
}
