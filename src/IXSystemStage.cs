/*
 * Interface for a stage that is prepared with a PlayerRoll, entered and exited with an int
 * direction, and updated while it stays active.
 */
using UnityEngine;

public interface IXSystemStage
{
	public float speed { get; set; }

	public void OnPrepare(PlayerRoll playerRoll);
	public void OnEnter(int direction);
	public void OnExit(int direction);
	public void OnStay();
}
