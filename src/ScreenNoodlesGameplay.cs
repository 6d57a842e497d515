/*
 * Noodles gameplay screen that only toggles its object and hands out its serialized progress bar
 * transform.
 */
using UnityEngine;

public class ScreenNoodlesGameplay : MonoBehaviour, IScreenElement
{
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
		base.gameObject.SetActive(false);
	}

	public void Show(bool immediately)
	{
		base.gameObject.SetActive(true);
	}
}
