/*
 * Exposes the scene anchors for an order: a world position, a viewing camera and a TeaBank. The
 * camera's position is drawn as a sphere in the editor.
 */
using UnityEngine;

public class OrderTable : MonoBehaviour
{
	[SerializeField]
	private Transform orderAnchor;

	[SerializeField]
	private Camera eyeAnchor;

	public TeaBank teaBank;

	public Vector3 GetOrderAnchor()
	{
		return orderAnchor.position;
	}

	public Camera GetEyeAnchor()
	{
		return eyeAnchor;
	}

	private void OnDrawGizmos()
	{
		if (eyeAnchor != null)
		{
			Gizmos.DrawSphere(eyeAnchor.transform.position, 0.2f);
		}
	}
}
