/*
 * Holds the rollHighlighter and innerIngraidentHighlighter transforms, exposed read-only. It also
 * keeps a registered surface with a Z offset, a start position, a changed flag and a PlayerRoll
 * reference, for a coroutine that takes a PlayerRoll.
 */
using System.Collections;
using UnityEngine;

public class RollGateChanger : MonoBehaviour
{
	[SerializeField]
	private Transform rollHighlighter;

	[SerializeField]
	private Transform innerIngraidentHighlighter;

	public Transform RollHighlighter => rollHighlighter;

	public Transform InnerIngraidentHighlighter => innerIngraidentHighlighter;

	public PlayerRoll PlayerRoll
	{
		get
		{
			return null;
		}
		set
		{
		}
	}

	public void RegisterSurfaceAndOffset(ComplexSurface surface, float offsetPositionZ)
	{
	}

	private void Start()
	{
	}

	public void Update()
	{
	}

	public void UpdatePositionTo(Vector3 newPosition)
	{
	}

	private IEnumerator Change(PlayerRoll playerRoll)
	{
		return null;
	}

	private void OnDrawGizmos()
	{
	}

	private bool isChanged;

	private Vector3 _startPosition;

	private ComplexSurface _surface;

	private float _offsetPositionZ;

	private PlayerRoll _playerRoll;
}
