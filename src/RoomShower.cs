/*
 * Creates the room once and shows it by moving the camera to the room's Eye, then places the item
 * buttons and the tutorial after the same delay. Hiding closes the buttons, waits that delay,
 * clears the room and deactivates it. Both waits use time, set to half a second in Setup.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class RoomShower : Singleton<RoomShower>
{
	public Room room { get; private set; }

	public ObjectFocuser ObjectFocuser { get; private set; }

	[SerializeField]
	private GameObject roomPrefab = default(GameObject);
	private float time;

	public void ShowRoom()
	{
		StartCoroutine(ShowRoomCoroutine());
	}

	public Room GetInstanceRoom()
	{
		if (room == null)
		{
			// Made on first need and reused afterwards; hiding only deactivates it.
			room = Instantiate(roomPrefab).GetComponent<Room>();
		}
		return room;
	}

	/// <summary>
	/// The camera flies to the room's eye; its upgrade buttons come once it is there.
	/// </summary>
	private IEnumerator ShowRoomCoroutine()
	{
		GetInstanceRoom().gameObject.SetActive(true);
		Eye.Instance.DoCamera(room.Eye, time);
		// Buttons are placed only after the camera move has had its full time, since their
		// positions come from the room's Eye.
		yield return new WaitForSeconds(time);
		room.SetButtons();
		ShowTutorial();
	}

	private void ShowTutorial()
	{
		if (!PlayerData.Instance.tutorials.Value.isShowedIdleTableFocus)
		{
			room.RoomItems[room.TutorialTableId].ActivateTutorialTouch();
		}
	}

	public void HideTutorial()
	{
		// Saved so the focus tutorial is not offered again.
		PlayerData.Instance.tutorials.Value.isShowedIdleTableFocus = true;
		PlayerData.Instance.tutorials.Save();
		room.RoomItems[room.TutorialTableId].UpgradeButton.InTutorialFocus = false;
	}

	public void HideRoom()
	{
		StartCoroutine(HideRoomCoroutine());
	}

	private IEnumerator HideRoomCoroutine()
	{
		room.CloseAllButtons();
		yield return new WaitForSeconds(time);
		room.ClearRoom();
		room.gameObject.SetActive(false);
	}

	protected override void Setup()
	{
		ObjectFocuser = GetComponent<ObjectFocuser>();
		time = 0.5f;
	}

	public bool IsAnyUpgradeAvailable()
	{
		// This call creates the room if it does not exist yet.
		return GetInstanceRoom().RoomItems.Any(item => item.IsCanBeUpgraded());
	}
}
