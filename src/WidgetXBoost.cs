/*
 * Implements the screen-element contract for a multiplier widget, with serialized colors, a fill
 * image, value and title texts, and a reset speed. SetXSystem passes the system's Step to
 * SetProgressValue. That method, Show, Hide, Update and the increment, decrement and reset
 * handlers all have empty bodies. ProgressFillAmount reads 0 and ignores writes, and
 * ResetProgressFill returns null, so calling into the widget changes nothing on screen.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WidgetXBoost : MonoBehaviour, IScreenElement
{
	[SerializeField] private Color[] _xColors;

	[SerializeField] private Image _progressFill;

	[SerializeField] private TextMeshProUGUI _xValue;

	[SerializeField] private TextMeshProUGUI _xTitle;

	[SerializeField] private RectTransform _xDisplayInfo;

	[SerializeField] private float _speedOfFillReset;

	private List<Color> _xAllColors;

	private bool _isInResetProcess;

	private Coroutine _fillResetProcess;

	private float _currentX;

	private void Awake()
	{
	}

	private float ProgressFillAmount
	{
		get
		{
			return 0f;
		}
		set
		{
		}
	}

	public void Hide(bool immediately)
	{
	}

	public void Show(bool immediately)
	{
	}

	/// <summary>
	/// Shows the roll's multiplier system from its current step.
	/// </summary>
	public void SetXSystem(XSystem xSystem)
	{
		SetProgressValue(xSystem.Step);
	}

	public void ResetSystem()
	{
	}

	public void SetProgressValue(float progress)
	{
	}

	private void UpdateX(int newValue)
	{
	}

	private void OnIncrementX()
	{
	}

	private void OnDecrementX()
	{
	}

	private void UpdateFillAfterResetToLimit(float limit)
	{
	}

	private IEnumerator ResetProgressFill(float limit)
	{
		return null;
	}

	private void Update()
	{
	}
}
