/*
 * Knife component with public angle, speed, axis, root and roll-radius height settings. It holds a
 * slice effect, a trail prefab with its instance, a slice spawn point and a start position. It
 * also exposes a Ray and keeps a coroutine handle for the Slice routine.
 */
using System.Collections;

using UnityEngine;

public class Knife : MonoBehaviour
{
	public Vector2 angle;

	public float speed;

	public Vector3 axis;

	public Transform root;

	public float yPositionAtRollRadius;

	[SerializeField]
	private GameObject fxSlice;

	private float time;

	[SerializeField]
	private KnifeTrail _sliceTrailPrefab;

	private KnifeTrail _sliceTrail;

	[SerializeField]
	private Transform _sliceSpawnPosition;

	private Vector3 _startPosition;

	private Coroutine sliceRoutine;

	/// <summary>
	/// Other classes can read the Ray, but only this class can assign it.
	/// </summary>
	public Ray Ray { get; private set; }

	private void Start()
	{
	}

	public void SetEnabled(bool active)
	{
	}

	/// <summary>
	/// Update is public, so other code can call it directly as well as Unity calling it each frame.
	/// </summary>
	public void Update()
	{
	}

	private IEnumerator Slice()
	{
		return null;
	}

	private void OnSliceResult(GameObject neg, GameObject pos)
	{
	}

	private void OnDrawGizmos()
	{
	}

	public void UpdatePositionTo(Vector3 newPosition)
	{
	}
}
