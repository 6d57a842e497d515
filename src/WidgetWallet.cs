using Data;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Implements IScreenElement, so callers choose between an immediate or non-immediate Show and
/// Hide.
/// </summary>
public class WidgetWallet : MonoBehaviour, IScreenElement
{
	[SerializeField] private TMP_Text moneyCountText;

	[SerializeField] private RectTransform _moneyImageTransform;

	[SerializeField] private Image _moneyImage;

	private Tweener tweener;

	/// <summary>
	/// Both getters return the Inspector references as assigned, so they are null if left
	/// unassigned.
	/// </summary>
	public TMP_Text MoneyConutText => moneyCountText;

	public RectTransform MoneyImageTransform => _moneyImageTransform;

	public void MoneyPunch()
	{
	}

	public void UpdateCounter()
	{
	}

	public void Show(bool immediately)
	{
	}

	public void Hide(bool immediately)
	{
	}
}
