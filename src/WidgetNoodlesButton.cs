using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds the next button. It pops in and out with scale tweens like the other widgets.
/// </summary>
public class WidgetNoodlesButton : MonoBehaviour, IScreenElement
{
	[SerializeField] CustomButton nextButton;

	public CustomButton NextButton => nextButton;

	/// <summary>
	/// Pops the button in when the noodle machine starts.
	/// </summary>
	public void OnActivated()
	{
		Show(false);
	}

	/// <summary>
	/// Makes the button clickable again when the machine comes back.
	/// </summary>
	public void Activate()
	{
		nextButton.Active();
	}

	/// <summary>
	/// Pins the button to the lower right corner of its parent.
	/// </summary>
	public void RecanculateCorner()
	{
		var rect = (RectTransform)transform;
		rect.anchorMin = rect.anchorMax = rect.pivot = Vector2.right;
		rect.anchoredPosition = Vector2.zero;
	}

	public void Show(bool immediately)
	{
		// Cancels a running hide, so its OnComplete cannot deactivate the button after it is
		// shown.
		DOTween.Kill(transform);
		gameObject.SetActive(true);

		if (immediately)
		{
			transform.localScale = Vector3.one;
			return;
		}
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
	}

	public void Hide(bool immediately)
	{
		DOTween.Kill(transform);

		if (immediately)
		{
			gameObject.SetActive(false);
			return;
		}
		transform.DOScale(Vector3.zero, 0.5f)
			.SetEase(Ease.InBack).OnComplete(() => gameObject.SetActive(false));
	}
}
