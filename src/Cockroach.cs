/*
 * Settings for a ComplexRollingObject subclass: a count, a PathFollower prefab and a PathCreator
 * prefab, a path offset, and speed and time randomizers.
 */
using System.Collections;

using PathCreation;
using PathCreation.Examples;

using UnityEngine;

public class Cockroach : ComplexRollingObject
{
	[SerializeField]
	private int count;

	[SerializeField]
	private PathFollower cockroachPrefab;

	[SerializeField]
	private PathCreator pathCreatorPrefab;

	[SerializeField]
	private float pathOffset;

	/// <summary>
	/// The Range attribute limits this to -3.3 through 3.3 in the inspector; randomizeTime has the
	/// same limits.
	/// </summary>
	[SerializeField]
	[Range(-3.3f, 3.3f)]
	private float randomizeSpeed;

	[SerializeField]
	[Range(-3.3f, 3.3f)]
	private float randomizeTime;

	private void Start()
	{
	}

	/// <summary>
	/// Returns a null enumerator.
	/// </summary>
	private IEnumerator InstantiateCockroaches()
	{
		return null;
	}
}
