using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One customer in the line. Serialized references tie it to its own renderer, animators, neck,
/// head, hand and dish transforms, so the prefab must assign every one of them.
/// </summary>
public class Person : MonoBehaviour
{
	/// <summary>
	/// Serialized so that each character prefab lists its own emotion setups in the inspector.
	/// </summary>
	[Serializable]
	public class Emotion
	{
		public EmotionType emotionType;

		public string animationTriggerName;

		public List<GameObject> emotionObjects;

		public List<GameObject> emotionObjectsMove;

		public Texture customTexture;

		/// <summary>
		/// Only originTexture and renderer are private here. The public fields are authored data.
		/// </summary>
		private Texture originTexture;

		private Renderer renderer;

		public void Play(Animator animator, Renderer renderer)
		{
		}

		public void Clear()
		{
		}
	}

	/// <summary>
	/// The values are saved as integers in serialized emotion entries. Renumbering or inserting an
	/// entry would silently remap existing prefabs.
	/// </summary>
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

	/// <summary>
	/// The second animator and the "Move" transforms are a separate rig, paired one to one with
	/// _animator, _neckTransform and _headTransform.
	/// </summary>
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

	public Transform OrderBubbleAnchor => null;

	public Renderer CharacterRenderer => null;

	public Transform NeckTransform => null;

	public void DisableSpicyEffects()
	{
	}

	public void UpdatePersonPosition(Vector3 targetPosition, float delay, bool isFirstInQueue = false)
	{
	}

	public void InitializePersonInQueue(Vector3 startPosition, PersonsQueue queue)
	{
	}

	private void ClearAllEmojis()
	{
	}

	public void PlayEmotion(EmotionType emotionType)
	{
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

	/// <summary>
	/// Runs as a coroutine, so it must be started through StartCoroutine to progress.
	/// </summary>
	public IEnumerator EatDish(GameObject finishDish) { return null; }

	private IEnumerator SetDishOnHand()
	{
		return null;
	}

	private void MoveToPosition(Vector3 targetPosition, float delay, bool isFirstInQueue = false)
	{
	}

	public void MoveToExit()
	{
	}

	public void CompleteTweens()
	{
	}
}
