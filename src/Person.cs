/*
 * Drives one queued customer: it shows emotion reactions and tweens the character between
 * positions. The queue places it with InitializePersonInQueue, then calls UpdatePersonPosition as
 * the line shifts. MoveToExit walks it back to its spawn point and destroys it there. PlayEmotion
 * clears every emotion before playing the chosen one, and Clear restores only a texture that Play
 * saved. Both tweens are kept in fields, so a new move cancels the old one and CompleteTweens can
 * finish both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class Person : MonoBehaviour
{
	[Serializable]
	public class Emotion
	{
		public EmotionType emotionType;

		public string animationTriggerName;

		public List<GameObject> emotionObjects;

		public List<GameObject> emotionObjectsMove;

		public Texture customTexture;

		/// <summary>
		/// Null means no texture was swapped, so Clear leaves the material alone.
		/// </summary>
		private Texture originTexture;

		private Renderer renderer;

		/// <summary>
		/// Triggers the emotion's animation, shows its objects and puts on its texture, keeping the
		/// renderer's own texture for Clear.
		/// </summary>
		public void Play(Animator animator, Renderer renderer)
		{
			this.renderer = renderer;
			animator.SetTrigger(animationTriggerName);
			emotionObjects.ForEach(x => x.SetActive(true));
			emotionObjectsMove.ForEach(x => x.SetActive(true));
			if (customTexture != null)
			{
				originTexture = renderer.material.mainTexture;
				renderer.material.mainTexture = customTexture;
			}
		}

		public void Clear()
		{
			emotionObjects.ForEach(x => x.SetActive(false));
			emotionObjectsMove.ForEach(x => x.SetActive(false));
			// Emotions that were never played, or that had no custom texture, skip the restore.
			// Resetting to null makes a later Clear leave the texture alone.
			if (originTexture != null)
			{
				renderer.material.mainTexture = originTexture;
				originTexture = null;
			}
		}
	}

	public enum EmotionType
	{
		Default = 0,
		Happy = 1,
		Sad = 2,
		Spicy = 3,
		Durian = 4,
		Rich = 5,
		Mashroom = 6,
		Cocos = 7,
		Pineapple = 8,
		Watermelon = 9,
		AirPods = 10,
		Rings = 11,
		Habibo = 12,
		BrownRice = 13,
		Normal = 14,
		dislike = 15,
		lowRating = 16,
		happy = 17,
		delighted = 18,
		bonusLevel = 19,
		madmanLevel = 20
	}

	[SerializeField]
	private List<Emotion> emotions;

	[SerializeField]
	private Renderer characterRenderer;

	[SerializeField]
	private Transform _neckTransform;

	[SerializeField]
	private Transform _moveNeckTransform;

	[SerializeField]
	private Transform _headTransform;

	[SerializeField]
	private Transform _moveHeadTransform;

	[SerializeField]
	private Transform dishFinalPosition;

	[SerializeField]
	private float _moveDuration;

	[SerializeField]
	private Animator _animator;

	[SerializeField]
	private Animator _animatorMove;

	[SerializeField]
	private Transform _handsPosition;

	[SerializeField]
	private Transform orderBubbleAnchor;

	[SerializeField]
	private GameObject[] _spicyEffects;

	[SerializeField]
	private BearCostume _bearCostumePrefab;

	private BearCostume _bearCostume;

	private PersonsQueue _personsQueue;

	private Tweener moveTweener;

	private Tweener rotateTweener;

	private bool _isGoingOut;

	private Vector3 _exitPosition;

	private Coroutine _tiredCoroutine;

	private GameObject _finishDish;

	private DishMainEffect _dishEffect;
	public string personAdRewardName;

	public Transform OrderBubbleAnchor => orderBubbleAnchor;

	public Renderer CharacterRenderer => characterRenderer;

	public Transform NeckTransform => _neckTransform;

	public void DisableSpicyEffects()
	{
		foreach (GameObject effect in _spicyEffects)
		{
			effect.SetActive(false);
		}
	}

	public void UpdatePersonPosition(Vector3 targetPosition, float delay, bool isFirstInQueue = false)
	{
		MoveToPosition(targetPosition, delay, isFirstInQueue);
	}

	/// <summary>
	/// Puts the person at the queue's start; it leaves the same way it came in.
	/// </summary>
	public void InitializePersonInQueue(Vector3 startPosition, PersonsQueue queue)
	{
		_personsQueue = queue;
		_exitPosition = startPosition;
		transform.position = startPosition;
	}

	private void ClearAllEmojis()
	{
		emotions.ForEach(x => x.Clear());
	}

	public void PlayEmotion(EmotionType emotionType)
	{
		ClearAllEmojis();
		// Find returns the first entry with that type, or null. A type with no entry, such as
		// Spicy when none is listed, leaves every emotion cleared.
		emotions.Find(x => x.emotionType == emotionType)?.Play(_animator, characterRenderer);
	}

	private void Update()
	{
	}

	private IEnumerator MakePersonAsTired() { return null; }

	private void MakeTired()
	{
	}

	private void MakeCarrying()
	{
	}

	public IEnumerator EatDish(GameObject finishDish) { return null; }

	private IEnumerator SetDishOnHand()
	{
		return null;
	}

	/// <summary>
	/// Walks to the position after the delay, turned toward it; the first in the queue then turns
	/// back to face along the queue, toward the counter.
	/// </summary>
	private void MoveToPosition(Vector3 targetPosition, float delay, bool isFirstInQueue = false)
	{
		// Killing the old tweens stops an earlier move, whether still delayed or running, from
		// fighting the new one. A killed tween never fires its OnComplete.
		moveTweener?.Kill();
		rotateTweener?.Kill();
		Vector3 direction = targetPosition - transform.position;
		moveTweener = transform.DOMove(targetPosition, _moveDuration).SetDelay(delay);
		// A zero direction gives no usable look rotation, so a person already at the target keeps
		// its facing.
		if (direction.sqrMagnitude > 0f)
		{
			rotateTweener = transform.DORotateQuaternion(Quaternion.LookRotation(direction), _moveDuration * 0.5f).SetDelay(delay);
		}
		if (isFirstInQueue)
		{
			// This turn starts when the move ends. For example, with a delay of 0.1 and a duration
			// of 1 it starts about 1.1 seconds in. It replaces rotateTweener, so a later Kill or
			// Complete reaches it.
			moveTweener.OnComplete(() => rotateTweener = transform.DORotateQuaternion(Quaternion.LookRotation(_personsQueue.QueueStartPosition.forward), _moveDuration * 0.5f));
		}
	}

	public void MoveToExit()
	{
		_isGoingOut = true;
		ClearAllEmojis();
		MoveToPosition(_exitPosition, 0f);
		// MoveToPosition is called with isFirstInQueue false, so this is the only completion
		// callback, and the person is destroyed when the walk ends.
		moveTweener.OnComplete(() => Destroy(gameObject));
	}

	public void CompleteTweens()
	{
		// Complete jumps each tween to its end and fires its OnComplete. A leaving person is then
		// destroyed at once, and a first-in-line person starts its final turn as a new tween.
		moveTweener?.Complete();
		rotateTweener?.Complete();
	}
}
