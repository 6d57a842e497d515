/*
 * Base for knives a slice drives: BeginCut, then Cut on each newly cut point, then EndCut.
 */
using UnityEngine;

public abstract class SliceBaseKnife : MonoBehaviour
{
	public abstract void Prepare(SlicePlayer player);

	public abstract void BeginCut();

	public abstract void Cut();

	public abstract void EndCut();

	private void OnDrawGizmos()
	{
	}
}
