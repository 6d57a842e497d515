/*
 * MonoBehaviour whose Unity Start and Update methods have empty bodies.
 */
using UnityEngine;

public class IdleGame : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
