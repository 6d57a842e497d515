/*
 * Gameplay overlay that, on Show, activates itself, hooks the home and optional pause buttons and
 * moves to the top of its parent, whatever the immediately flag says. ShowWord pops a random good
 * or bad phrase that scales in, fades, drifts up and then resets its position for the next phrase.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenGameplay : MonoBehaviour, IScreenElement
{
	public enum WordType
	{
		Good = 0,
		Bad = 1,
	}

	[SerializeField]
	private Button homeButton;

	[SerializeField]
	private Button _pauseButton;

	[SerializeField]
	private RectTransform emojiPosition;

	[SerializeField]
	private TMP_Text words;

	private Tweener wordsScaleTweener;

	private Tweener wordsFadeTweener;

	[SerializeField]
	private string[] badWords;

	[SerializeField]
	private string[] goodWords;

	public RectTransform EmojiPosition
	{
		get
		{
			return emojiPosition;
		}
	}

	private void Start()
	{
	}

	public void Show(bool immediately)
	{
		try
		{
			if (immediately)
			{
				base.gameObject.SetActive(true);
				homeButton.onClick.AddListener(OnHomeButton);
				// The pause button may be unassigned; Unity's overloaded bool check skips it when
				// it is missing.
				if (_pauseButton)
				{
					_pauseButton.onClick.AddListener(OnPauseButton);
				}
				GetComponent<RectTransform>().SetAsLastSibling();
			}
			else
			{
				base.gameObject.SetActive(true);
				homeButton.onClick.AddListener(OnHomeButton);
				if (_pauseButton)
				{
					_pauseButton.onClick.AddListener(OnPauseButton);
				}
				GetComponent<RectTransform>().SetAsLastSibling();
			}
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("Show" + ex.Message);
		}
	}

	public void Hide(bool immediately)
	{
		base.gameObject.SetActive(false);
	}

	private void OnHomeButton()
	{
		try
		{
			// Going home reloads the scene at build index 0 rather than popping a screen, so the
			// whole gameplay scene is dropped.
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("OnHomeButton" + ex.Message);
		}
	}

	private void OnPauseButton()
	{
		UIScreens.Instance.GoToScreen(TypeScreen.PAUSE_HUD);
	}

	public void ShowWord(WordType wordType)
	{
		try
		{
			string text = null;
			switch (wordType)
			{
			case WordType.Bad:
				// The int Range excludes its max, so any element can be picked; an empty array
				// throws here and the catch only logs it.
				text = badWords[UnityEngine.Random.Range(0, badWords.Length)];
				break;
			case WordType.Good:
				text = goodWords[UnityEngine.Random.Range(0, goodWords.Length)];
				break;
			}
			words.text = text;
			words.alpha = 1f;
			// Tweens left from the previous word are killed with completion, so only the new pair
			// drives the text.
			if (wordsScaleTweener != null)
			{
				wordsScaleTweener.Kill(true);
			}
			if (wordsFadeTweener != null)
			{
				wordsFadeTweener.Kill(true);
			}
			words.transform.localEulerAngles = new Vector3(0f, 0f, UnityEngine.Random.Range(-30f, 30f));
			RectTransform rectTransform = words.rectTransform;
			wordsScaleTweener = rectTransform.DOScale(1f, 0.35f).From(new Vector3(0.1f, 0.1f, 0.1f));
			// Timeline: scale 0.1 to 1 over 0.35 s; from 0.5 s the text fades to 0 by 1.0 s, then
			// rises by 50 to 349 units in 0.35 s and finally snaps to x 0 with a y in -350..0 for
			// the next word.
			wordsFadeTweener = words.DOFade(0f, 0.5f).SetDelay(0.5f).OnComplete(delegate
			{
				rectTransform.DOAnchorPosY((float)UnityEngine.Random.Range(50, 350), 0.35f).SetRelative(true).OnComplete(delegate
				{
					rectTransform.anchoredPosition = new Vector2(0f, UnityEngine.Random.Range(-350f, 0f));
				});
			});
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("ShowWord" + ex.Message);
		}
	}
}
