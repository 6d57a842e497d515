/*
 * Interface for an object moved by swiping, with a settable inertia value and a flag for a move in
 * progress.
 */
using UnityEngine;

public interface IWokMoveable
{
	public float SwipeDistance { get; }

	public bool IsInMoveProcess { get; }

	public float InerciaValue { get; set; }
	public void Move();
}
