using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LibraDisplay : MonoBehaviour
{
	// ELEMENTS
	[SerializeField] private LayoutElement[] _zones;
	[SerializeField] private Slider _progressSlider;
	[SerializeField] private TextMeshProUGUI _resultLabel;

	/// <summary>
	/// Each zone of the bar takes the matching width as its share of the bar.
	/// </summary>
	public void InitializeZones(float[] width)
	{
		for (int i = 0; i < _zones.Length && i < width.Length; i++)
			_zones[i].flexibleWidth = width[i];
	}

	public void ShowMessage(string message, Color color, Action onHide)
	{
		// Reapplies full alpha so a label faded by an earlier message is visible again.
		_resultLabel.CancelInvoke();
		_resultLabel.color = new Color(color.r, color.g, color.b, 1);
		_resultLabel.SetText(message);

		// The text stays 2.5 s, then fades over 0.6 s; onHide runs only after the fade ends.
		_resultLabel.DOFade(0, 0.6f).SetDelay(2.5f).OnComplete(() =>
		{
			onHide?.Invoke();
		});
	}

	public void UpdateProgress(float sliderValue)
	{
		_progressSlider.value = sliderValue;
	}
}
