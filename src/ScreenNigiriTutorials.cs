/*
 * Tutorial overlay with a hold phase and a swipe phase. Show either activates the hold hint
 * objects or plays a light haptic and jumps straight to the swipe phase. ShowHoldToPlayTutorial
 * saves the flag so later Shows skip the hold hint, then fades that hint out and calls
 * HideHoldToPlayTutorial, which marks the hold phase skipped and starts the swipe hint; the swipe
 * hint's sequence ends by marking the swipe phase skipped.
 */
using System;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hold-then-swipe tutorial; the saved nigiri-hold tutorial flag decides whether the hold hint shows.
/// </summary>
public class ScreenNigiriTutorials : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private Image holdtoPour;

	[SerializeField]
	private GameObject finger;

	[SerializeField]
	private GameObject Circle;

	[SerializeField]
	private CanvasGroup _holdToPlayTutorial;

	[SerializeField]
	private CanvasGroup _swipeToPlayTutorial;

	[SerializeField]
	private RectTransform _holdFinger;

	private bool _isHoldTutorialSkipped;

	private bool _isSwipeTutorialSkipped;

	public bool IsHoldTutorialSkipped
	{
		get
		{
			return _isHoldTutorialSkipped;
		}
	}

	public bool IsSwipeTutorialSkipped
	{
		get
		{
			return _isSwipeTutorialSkipped;
		}
	}

	public void Show(bool immediately)
	{
		if (!PlayerData.Instance.tutorials.Value.isShowedNigiriHold)
		{
			// Both branches activate the same objects, so the immediately flag has no effect here.
			if (immediately)
			{
				base.gameObject.SetActive(true);
				holdtoPour.gameObject.SetActive(true);
				finger.gameObject.SetActive(true);
				Circle.gameObject.SetActive(true);
			}
			else
			{
				base.gameObject.SetActive(true);
				holdtoPour.gameObject.SetActive(true);
				finger.gameObject.SetActive(true);
				Circle.gameObject.SetActive(true);
			}
		}
		else
		{
			// Taptic impact is used on iOS; elsewhere the haptics manager's quick vibration.
			if (MMVibrationManager.IOSSupportsTaptic())
			{
				MMVibrationManager.Haptic(MoreMountains.NiceVibrations.HapticTypes.LightImpact);
			}
			else
			{
				VibrationInitiator.Instance.QuickVibrate();
			}
			HideHoldToPlayTutorial();
		}
	}

	public void Hide(bool immediately)
	{
		// Only the hint objects are turned off; the screen object and the canvas groups keep their
		// state.
		holdtoPour.gameObject.SetActive(false);
		finger.gameObject.SetActive(false);
		Circle.gameObject.SetActive(false);
	}

	public void ShowHoldToPlayTutorial()
	{
		try
		{
			// The finger starts at (-120, 120) and moves by (120, 120), ending at (0, 240).
			_holdFinger.anchoredPosition = new Vector2(-120f, 120f);
			// The flag is saved before the hint plays, so it counts as shown even if the sequence
			// never finishes.
			PlayerData.Instance.tutorials.Value.isShowedNigiriHold = true;
			PlayerData.Instance.tutorials.Save();
			base.gameObject.SetActive(true);
			// The finger move and the fade-in start together; after a 1.25 s interval the hint fades
			// out, then the hide callback runs.
			DOTween.Sequence().Insert(0f, _holdFinger.DOAnchorPos(new Vector2(120f, 120f), 0.75f).SetRelative(true)).Insert(0f, _holdToPlayTutorial.DOFade(1f, 0.75f).SetDelay(0.1f))
				.AppendInterval(1.25f)
				.Append(_holdToPlayTutorial.DOFade(0f, 0.5f))
				.AppendCallback(delegate
				{
					HideHoldToPlayTutorial();
				});
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("ShowHoldToPlayTutorial" + ex.Message);
		}
	}

	public void HideHoldToPlayTutorial()
	{
		try
		{
			_isHoldTutorialSkipped = true;
			_swipeToPlayTutorial.gameObject.SetActive(true);
			ShowSwipeToPlayTutorial();
			Sequence sequence = DOTween.Sequence();
			// When reached from the hold sequence the group is already transparent; otherwise its
			// hint fades out over 0.75 s.
			sequence.Insert(0f, _holdToPlayTutorial.DOFade(0f, 0.75f));
			sequence.SetAutoKill(true);
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("HideHoldToPlayTutorial" + ex.Message);
		}
	}

	public void ShowSwipeToPlayTutorial()
	{
		try
		{
			_swipeToPlayTutorial.alpha = 0f;
			_swipeToPlayTutorial.gameObject.SetActive(true);
			// Timeline: fade in from 0 to 0.75 s, fully visible until 2.3 s, fade out until 3.05
			// s, then an idle interval until the callback at 3.8 s.
			DOTween.Sequence().AppendInterval(0.5f).Insert(0f, _swipeToPlayTutorial.DOFade(1f, 0.75f))
				.AppendInterval(1.25f)
				.Insert(2.3f, _swipeToPlayTutorial.DOFade(0f, 0.75f))
				.AppendInterval(0.75f)
				.OnComplete(delegate
				{
					// HideSwipeToPlayTutorial only sets the flag, so the guard just avoids
					// repeating the call when the phase was already marked skipped.
					if (!_isSwipeTutorialSkipped)
					{
						HideSwipeToPlayTutorial();
					}
				});
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("ShowSwipeToPlayTutorial" + ex.Message);
		}
	}

	public void HideSwipeToPlayTutorial()
	{
		try
		{
			_isSwipeTutorialSkipped = true;
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("HideSwipeToPlayTutorial" + ex.Message);
		}
	}
}
