using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows and hides the room together with its tutorial hints, and is reached through the Singleton
/// base.
/// </summary>
public class RoomShower : Singleton<RoomShower>
{
	/// <summary>
	/// The setter is private, so only this class can replace the room other scripts read.
	/// </summary>
	public Room room { get; private set; }

	public ObjectFocuser ObjectFocuser { get; private set; }

	[SerializeField]
	private GameObject roomPrefab = default(GameObject);
	private float time = default(float);

	public void ShowRoom() { }

	public Room GetInstanceRoom() { return default(Room); }

	private IEnumerator ShowRoomCoroutine() { return default(IEnumerator); }

	private void ShowTutorial() { }

	public void HideTutorial() { }

	public void HideRoom() { }

	private IEnumerator HideRoomCoroutine() { return default(IEnumerator); }

	protected override void Setup() { }

	public bool IsAnyUpgradeAvailable() { return default(Boolean); }
}
