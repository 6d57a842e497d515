using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The grating's touch area: tells of each press (true) and release (false), and while dragging
/// moves the drag target under the finger, at its depth from the camera.
/// </summary>
public class CutterController : Singleton<CutterController>, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public static event Action<bool> OnDown;

	[SerializeField] private Transform centerDistance;
	[SerializeField] private Transform centerHeight;
	[SerializeField] private Transform dragTarget;

	public Transform CenterDistance => centerDistance;
	public Transform CenterHeight => centerHeight;
	public Transform DragTarget => dragTarget;

	/// <summary>
	/// The pointer of the press in progress.
	/// </summary>
	public PointerEventData DragAndRotator { get; private set; }

	public void OnPointerDown(PointerEventData eventData)
	{
		DragAndRotator = eventData;
		OnDown?.Invoke(true);
	}

	public void OnDrag(PointerEventData eventData)
	{
		DragAndRotator = eventData;
		float depth = Vector3.Dot(dragTarget.position - Camera.main.transform.position, Camera.main.transform.forward);
		dragTarget.position = Camera.main.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, depth));
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		OnDown?.Invoke(false);
	}
}
