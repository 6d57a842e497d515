/*
 * Present screen whose Show only starts a coroutine that waits one frame, without activating the
 * object, while Hide deactivates it. MechanicPresent pops the screen stack, and
 * ActivatePresentInfo opens the present HUD through UIScreens. TakingCour builds a timed sequence
 * that wobbles the present name and spins and pulses the light image.
 */
using System;
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenIdlePresent : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private TextMeshProUGUI topText;

	[SerializeField]
	private CustomButton openPresentButton;

	[SerializeField]
	private CustomButton takePresentButton;

	[SerializeField]
	private Image lightImage;

	[SerializeField]
	private Image background;

	[SerializeField]
	private RawImage rawImage;

	[SerializeField]
	private TextMeshProUGUI _presentName;

	[SerializeField]
	private TextMeshProUGUI _presentTypeTitle;

	public GameObject presentObj;

	private void Start()
	{
	}

	public void Show(bool immediately)
	{
		StartCoroutine(ShowCoroutine());
	}

	public void Hide(bool immediately)
	{
		gameObject.SetActive(false);
	}

	private void TakePresent()
	{
	}

	private void GetPresent()
	{
		StartCoroutine(GetPresentCoroutine());
	}

	private IEnumerator ShowCoroutine()
	{
		yield return null;
	}

	private void MechanicPresent()
	{
		UIScreens.Instance.Pop();
	}

	private IEnumerator GetPresentCoroutine()
	{
		yield return null;
	}

	private void ActivatePresentInfo()
	{
		try
		{
			// Opens the present screen, not immediately.
			UIScreens.Instance.GoToScreen(TypeScreen.PRESENT_HUD, false);
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("ActivatePresentInfo" + ex.Message);
		}
	}

	private IEnumerator TakingCour()
	{
		// The sequence plays on its own; the coroutine ends at once without waiting for it.
		Sequence s = DOTween.Sequence();
		// Name wobble: +4° at 0.03 s, -4° at 0.31 s, back to 0 at 0.6 s, each step taking 0.28 s;
		// the same three steps repeat from 2.28 s.
		s.Insert(0.03f, _presentName.transform.DORotate(new Vector3(0f, 0f, 4f), 0.28f));
		s.Insert(0.31f, _presentName.transform.DORotate(new Vector3(0f, 0f, -4f), 0.28f));
		s.Insert(0.6f, _presentName.transform.DORotate(new Vector3(0f, 0f, -0f), 0.28f));
		// FastBeyond360 makes the 360° target a full turn rather than no rotation; the linear ease
		// gives a steady spin over 2.85 s.
		s.Insert(0.03f, lightImage.transform.DORotate(new Vector3(0f, 0f, 360f), 2.85f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
		// Name and light pulse together to 0.9 and back twice, starting at 1.0 s and at 1.56 s.
		s.Insert(1f, _presentName.transform.DOScale(0.9f, 0.28f));
		s.Insert(1.285f, _presentName.transform.DOScale(1f, 0.28f));
		s.Insert(1f, lightImage.transform.DOScale(0.9f, 0.28f));
		s.Insert(1.285f, lightImage.transform.DOScale(1f, 0.28f));
		s.Insert(1.56f, _presentName.transform.DOScale(0.9f, 0.28f));
		s.Insert(1.84f, _presentName.transform.DOScale(1f, 0.28f));
		s.Insert(1.56f, lightImage.transform.DOScale(0.9f, 0.28f));
		s.Insert(1.84f, lightImage.transform.DOScale(1f, 0.28f));
		s.Insert(2.28f, _presentName.transform.DORotate(new Vector3(0f, 0f, 4f), 0.28f));
		s.Insert(2.55f, _presentName.transform.DORotate(new Vector3(0f, 0f, -4f), 0.28f));
		s.Insert(2.82f, _presentName.transform.DORotate(new Vector3(0f, 0f, -0f), 0.28f));
		// Only the light pulses once more, alongside the second wobble.
		s.Insert(2.28f, lightImage.transform.DOScale(0.9f, 0.28f));
		s.Insert(2.55f, lightImage.transform.DOScale(1f, 0.28f));
		yield break;
	}
}
