/*
 * Drives the failed-level screen: Show activates it and, after a short delay, starts an endless
 * arrow hint, while the restart button leaves through the UIScreens stack. Start wires the button
 * once and puts the screen on top of its siblings; Hide only deactivates the object.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Failed-level screen; its Show starts the looping restart-arrow hint, and the restart button
/// goes back to the screen before it.
/// </summary>
public class ScreenFailGame : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private RectTransform levelNumberLent;

	[SerializeField]
	private TMP_Text levelNumberText;

	[SerializeField]
	private Image background;

	[SerializeField]
	private RectTransform cryLiquid;

	[SerializeField]
	private RectTransform arrowRestartImage;

	[SerializeField]
	private Button restartButton;

	private void Start()
	{
		GetComponent<RectTransform>().SetAsLastSibling();
		// A top-centre pivot makes any resize or scale of the liquid grow downward from its top
		// edge.
		cryLiquid.pivot = new Vector2(0.5f, 1f);
		restartButton.onClick.AddListener(OnRestart);
	}

	public void Hide(bool immediately)
	{
		base.gameObject.SetActive(false);
	}

	public void Show(bool immediately)
	{
		base.gameObject.SetActive(true);
		StartCoroutine(ShowCoroutine());
	}

	private IEnumerator ShowCoroutine()
	{
		DOTween.Sequence().AppendInterval(0.3f).AppendCallback(delegate
		{
			// After 0.3 s the arrow swings between its current x and -1085 and shrinks to 0.85
			// scale, each half-cycle taking 1.3 s, repeating forever (-1 loops).
			arrowRestartImage.DOLocalMoveX(-1085f, 1.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
			arrowRestartImage.DOScale(0.85f, 1.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		});
		yield break;
	}

	private void OnRestart()
	{
		try
		{
			UIScreens.Instance.Pop();
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("OnRestart" + ex.Message);
		}
	}
}
