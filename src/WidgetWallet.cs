/*
 * Shows the player's money as formatted text and animates the coin icon. The text refreshes on
 * enable and on each money change event. Show can fade the coin in, and Hide only deactivates the
 * object.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WidgetWallet : MonoBehaviour, IScreenElement
{
	[SerializeField] private TMP_Text moneyCountText;

	[SerializeField] private RectTransform _moneyImageTransform;

	[SerializeField] private Image _moneyImage;

	private Tweener tweener;

	public TMP_Text MoneyConutText => moneyCountText;

	public RectTransform MoneyImageTransform => _moneyImageTransform;

	private void OnEnable()
	{
		PlayerData.Instance.money.OnChange += OnChangeMoney;
		UpdateCounter();
	}

	private void OnDisable()
	{
		PlayerData.Instance.money.OnChange -= OnChangeMoney;
	}

	private void OnChangeMoney(int money)
	{
		UpdateCounter();
	}

	/// <summary>
	/// The coin on the wallet punches, as when money lands in it.
	/// </summary>
	public void MoneyPunch()
	{
		// Completes any running punch and resets the scale, so a new punch starts from normal size
		// and does not stack on the last one.
		tweener?.Kill(true);
		_moneyImageTransform.localScale = Vector3.one;
		tweener = _moneyImageTransform.DOPunchScale(Vector3.one * 0.3f, 0.3f, 5);
	}

	/// <summary>
	/// Shows the money kept in PlayerData.money.
	/// </summary>
	public void UpdateCounter()
	{
		moneyCountText.text = Format.Number(PlayerData.Instance.money.Value);
	}

	public void Show(bool immediately)
	{
		gameObject.SetActive(true);
		if (!immediately)
		{
			// Alpha starts at zero, so the coin fades from invisible to opaque over 0.3 seconds.
			_moneyImage.color = new Color(1f, 1f, 1f, 0f);
			_moneyImage.DOFade(1f, 0.3f);
		}
	}

	public void Hide(bool immediately)
	{
		gameObject.SetActive(false);
	}
}
