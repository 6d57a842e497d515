/*
 * Singleton that keeps an EmojiType entry of emoji objects for each configured type, with size,
 * lifetime and default position settings. It also keeps separate bad and good cooldown flags, the
 * screen resolution and a list of active emojis. ShowEmoji is the public entry point and takes a
 * Type and an optional goodPrior flag that defaults to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class EmojiShower : Singleton<EmojiShower>
{
	/// <summary>
	/// Three categories: bad objects, good surfaces and bad surfaces.
	/// </summary>
	public enum Type
	{
		BadObject,
		GoodSurface,
		BadSurface
	}

	[Serializable]
	private class EmojiType
	{
		public GameObject[] emoji;
	}

	[SerializeField]
	private EmojiType[] types;

	[Header("Parameters")]
	[SerializeField]
	private float _emojiSize;

	[SerializeField]
	private float _emojiLifeTime;

	[SerializeField]
	private Vector2 defaultPosition;

	/// <summary>
	/// The bad and good flags are kept apart, matching the separate BadCooldownCoroutine and
	/// GoodCooldownCoroutine.
	/// </summary>
	private bool _isBadCooldown;

	private bool _isGoodCooldown;

	private Vector2 _screenResolution;

	private List<GameObject> _activeEmojis;

	private Vector2 emojiPosition;

	private void Start()
	{
	}

	public void ShowEmoji(Type type, bool goodPrior = false)
	{
	}

	private void SetDefaultParameters()
	{
	}

	public void SetEmojiosition(Vector2 position)
	{
	}

	private void UpdateEmojiParametres(GameObject emoji)
	{
	}

	/// <summary>
	/// C# requires an out parameter to be assigned before the method returns, so emoji is set to
	/// null here.
	/// </summary>
	private void InitiateEmojiByType(Type type, out GameObject emoji, bool goodPrior)
	{
		emoji = null;
	}

	private void UpdateEmojiScale(GameObject emoji)
	{
	}

	private void UpdateEmojiPosition(GameObject emoji)
	{
	}

	private void UpdateEmojiSpeed(GameObject emoji, float speed)
	{
	}

	private void ClearActiveSmiles()
	{
	}

	/// <summary>
	/// Both cooldown coroutines return a null enumerator.
	/// </summary>
	private IEnumerator BadCooldownCoroutine()
	{
		return null;
	}

	private IEnumerator GoodCooldownCoroutine()
	{
		return null;
	}

	protected override void Setup()
	{
	}
}
