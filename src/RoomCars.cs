using System.Collections;
using System.Collections.Generic;
using Data;
using PathCreation;
using PathCreation.Examples;
using UnityEngine;
using Random = UnityEngine.Random;

public class RoomCars : MonoBehaviour
{
	[SerializeField] private List<GameObject> cars;

	[SerializeField] private float minTimeRest;

	[SerializeField] private float maxTimeRest;

	[SerializeField] private float followerSpeed;

	[SerializeField] private List<PathCreator> paths;

	/// <summary>
	/// Runs on every re-enable. Deactivating the object stops this component's coroutines, but
	/// disabling only the component does not.
	/// </summary>
	private void OnEnable()
	{
	}

	private IEnumerator CarRiding(PathCreator path)
	{
		return null;
	}
}
