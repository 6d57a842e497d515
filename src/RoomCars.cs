/*
 * Drives cars along paths at random intervals from a shared pool. Each path runs its own endless
 * coroutine: it waits a random rest, takes an inactive car, puts it at the path start and
 * deactivates it after the travel time. If every car is busy, that path skips its turn.
 */
using System.Collections;
using System.Collections.Generic;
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

	private void OnEnable()
	{
		// Deactivating every car on enable marks the whole pool as free.
		foreach (var car in cars)
			car.SetActive(false);
		foreach (var path in paths)
			StartCoroutine(CarRiding(path));
	}

	private IEnumerator CarRiding(PathCreator path)
	{
		while (true)
		{
			yield return new WaitForSeconds(Random.Range(minTimeRest, maxTimeRest));
			GameObject car = cars.Find(c => !c.activeSelf);
			if (car == null)
				continue;
			var follower = car.GetComponent<PathFollower>();
			follower.pathCreator = path;
			follower.speed = followerSpeed;
			follower.endOfPathInstruction = EndOfPathInstruction.Stop;
			follower.distanceTravelled = 0f;
			car.transform.position = path.path.GetPoint(0);
			car.SetActive(true);
			// Travel time is length over speed, so a 20-unit path at 5 per second hides the car
			// after 4 seconds.
			yield return new WaitForSeconds(path.path.length / followerSpeed);
			car.SetActive(false);
		}
	}
}
