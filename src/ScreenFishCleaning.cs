/*
 * Cleaning-stage screen that toggles its object and exposes the progress bar's transform and a
 * setter for the bar's fill, with any failure logged rather than thrown.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenFishCleaning : MonoBehaviour, IScreenElement
{
	[SerializeField]
	private RectTransform progressBar;

	[SerializeField]
	private Image progressBarFill;

	[SerializeField]
	private RectTransform _progressBarTransform;

	public RectTransform ProgressBarTransform
	{
		get
		{
			return _progressBarTransform;
		}
	}

	public void Hide(bool immediately)
	{
		if (immediately)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			// The object is deactivated one frame later.
			StartCoroutine(HideCoroutine());
		}
	}

	private IEnumerator HideCoroutine()
	{
		yield return null;
		base.gameObject.SetActive(false);
	}

	public void Show(bool immediately)
	{
		base.gameObject.SetActive(true);
	}

	public void SetProgressBarFillAmount(float amount)
	{
		try
		{
			// Image clamps the fill to 0..1, so 1.2 shows a full bar and -0.1 an empty one.
			progressBarFill.fillAmount = amount;
		}
		catch (Exception ex)
		{
			ConsoleLog.Print("SetProgressBarFillAmount" + ex.Message);
		}
	}
}
