/*
 * Camera rig singleton. It exposes the main camera and two anchor transforms, a roadmap position
 * and a start-button position. Setup caches the object's Transform. DoCamera moves that transform
 * onto another camera's pose, either at once or through DOTween.
 */
using DG.Tweening;

using UnityEngine;

public class Eye : Singleton<Eye>
{
	[SerializeField]
	private Camera mainCamera;

	[SerializeField]
	private Camera snapshotCamera;

	[SerializeField]
	private Transform roadmapPosition;

	[SerializeField]
	private Transform startButtonPosition;

	/// <summary>
	/// This hides Component.transform and stays null until Setup assigns it, so DoCamera must not
	/// run before Setup.
	/// </summary>
	public new Transform transform { get; private set; }

	public Transform RoadmapPosition
	{
		get
		{
			return roadmapPosition;
		}
	}

	public Transform StartButtonPosition
	{
		get
		{
			return startButtonPosition;
		}
	}

	public Camera MainCamera
	{
		get
		{
			return mainCamera;
		}
	}

	protected override void Setup()
	{
		transform = base.transform;
	}

	public Texture2D TakeSnapshot(Rect windowRect)
	{
		return null;
	}

	public void DoCamera(Camera camera, float duration, bool immediately = false)
	{
		// Killing tweens first stops an earlier move or rotation from continuing and overriding
		// the new snap or tween.
		transform.DOKill();
		if (immediately)
		{
			transform.SetPositionAndRotation(camera.transform.position, camera.transform.rotation);
			return;
		}
		transform.DOMove(camera.transform.position, duration);
		// Position and rotation run as separate tweens with the same duration, so they finish
		// together.
		transform.DORotateQuaternion(camera.transform.rotation, duration);
	}
}
