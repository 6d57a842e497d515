/*
 * Spins the object about its up axis by _speed degrees per second, frame-rate independent.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour
{
	private void Update()
	{
		transform.Rotate(Vector3.up * _speed * Time.deltaTime);
	}

	[SerializeField]
	private float _speed;
}
