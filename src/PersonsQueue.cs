using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Derives from SerializedMonoBehaviour because Unity alone cannot serialize the
/// Queue&lt;Person&gt; field below.
/// </summary>
public class PersonsQueue : SerializedMonoBehaviour
{
	public Transform QueueStartPosition => null;

	[SerializeField]
	private Transform _queueStartPosition;

	[SerializeField]
	private Transform _exitPosition;

	[SerializeField]
	private float _queueOffset;

	[SerializeField]
	private int _personsInQueue;

	/// <summary>
	/// Queue order is line order. The first element is the customer at the counter.
	/// </summary>
	[SerializeField]
	private Queue<Person> _personList;

	[SerializeField]
	private Transform[] _personPositions;

	[SerializeField]
	private int _currentLevelNumber;

	[SerializeField]
	private int _lastLevelNumber;

	private Person _personToExit;

	public Person FirstPersonInQueue => null;

	public void AddPersonToLastQueue()
	{
	}

	public void FreePersonFromOrder()
	{
	}

	public void ExitPersonFromOrder()
	{
	}

	public void CompleteAllAnimations()
	{
	}

	public void UpdatePlayersPositions()
	{
	}

	/// <summary>
	/// A coroutine that must be started with StartCoroutine to run.
	/// </summary>
	public IEnumerator MakePersonMood() { return null; }

	private void DisableSpicyEffects()
	{
	}

	private void ExecutePersonMood(Person.EmotionType emotionType)
	{
	}

	public void InitializeQueueOfPersons()
	{
	}

	private void AddPersonToQueueFromLevel(int levelNumber)
	{
	}

	private void InitializePersonsPosition()
	{
	}
}
