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
	public Transform QueueStartPosition => _queueStartPosition;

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

	public Person FirstPersonInQueue => _personList.Count > 0 ? _personList.Peek() : null;

	/// <summary>
	/// The customer of the level the cycle plays after the last one in the line joins at its end;
	/// from 1008 upward the cycle plays the level of 1007, or of the save past it, again.
	/// </summary>
	public void AddPersonToLastQueue()
	{
		AddPersonToQueueFromLevel(_lastLevelNumber < 1007 ? ++_lastLevelNumber : _lastLevelNumber);
		UpdatePlayersPositions();
	}

	/// <summary>
	/// The customer at the counter leaves the line; ExitPersonFromOrder sends it out.
	/// </summary>
	public void FreePersonFromOrder()
	{
		_personToExit = _personList.Dequeue();
		UpdatePlayersPositions();
	}

	public void ExitPersonFromOrder()
	{
		_personToExit.MoveToExit();
		_personToExit = null;
	}

	public void CompleteAllAnimations()
	{
		foreach (Person person in _personList)
		{
			person.CompleteTweens();
		}
	}

	/// <summary>
	/// Each customer walks to its place in the line, _queueOffset apart behind the start.
	/// </summary>
	public void UpdatePlayersPositions()
	{
		int index = 0;
		foreach (Person person in _personList)
		{
			person.UpdatePersonPosition(_queueStartPosition.position - _queueStartPosition.forward * (_queueOffset * index), 0.1f * index, index == 0);
			index++;
		}
	}

	/// <summary>
	/// A coroutine that must be started with StartCoroutine to run. The customer at the counter
	/// shows how it likes the order (up to OrderResult.badEmotionBorder percent dislike, up to
	/// defaultEmotionBorder a low rating, then happy, and delighted with all of it), leaves, and
	/// the next customer joins the line.
	/// </summary>
	public IEnumerator MakePersonMood()
	{
		int percent = Order.Instance.GetOrderCompleteResult();
		GameStash.PersonFinishEmotion = percent <= OrderResult.badEmotionBorder ? Person.EmotionType.dislike : percent <= OrderResult.defaultEmotionBorder ? Person.EmotionType.lowRating : percent < 100 ? Person.EmotionType.happy : Person.EmotionType.delighted;
		DisableSpicyEffects();
		ExecutePersonMood(GameStash.PersonFinishEmotion);
		yield return new WaitForSeconds(1f);
		FreePersonFromOrder();
		ExitPersonFromOrder();
		AddPersonToLastQueue();
	}

	private void DisableSpicyEffects()
	{
		foreach (Person person in _personList)
		{
			person.DisableSpicyEffects();
		}
	}

	private void ExecutePersonMood(Person.EmotionType emotionType)
	{
		FirstPersonInQueue.PlayEmotion(emotionType);
	}

	/// <summary>
	/// Fills the line with the customers of the current level and the ones the cycle plays after it.
	/// </summary>
	public void InitializeQueueOfPersons()
	{
		_personList = new Queue<Person>();
		_currentLevelNumber = _lastLevelNumber = LevelData.levelIndex;
		AddPersonToQueueFromLevel(_currentLevelNumber);
		for (int i = 1; i < _personsInQueue; i++)
		{
			AddPersonToQueueFromLevel(_lastLevelNumber < 1007 ? ++_lastLevelNumber : _lastLevelNumber);
		}
		InitializePersonsPosition();
	}

	/// <summary>
	/// The customer of that level, the levels going round, comes in at its spawn position.
	/// </summary>
	private void AddPersonToQueueFromLevel(int levelNumber)
	{
		List<LevelData> levels = GameResources.Instance.levels;
		Person person = Instantiate(levels[levelNumber % levels.Count].Person, transform);
		person.InitializePersonInQueue(_personPositions[_personList.Count % _personPositions.Length].position, this);
		_personList.Enqueue(person);
	}

	/// <summary>
	/// Each customer walks from its spawn position into the line.
	/// </summary>
	private void InitializePersonsPosition()
	{
		UpdatePlayersPositions();
	}
}
