/*
 * Displays the money widget's level, money-per-second text and a fill bar, whose changes are
 * animated with a short DOTween fill tween.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WidgetIdleMoney : MonoBehaviour, IScreenElement {
    #region serialized

    [SerializeField]
    private RectTransform _focusItem;

    [SerializeField]
    private TMP_Text level;

    [SerializeField]
    private Image fillImage;

    [SerializeField]
    private RectTransform moneyIcon;

    [SerializeField]
    private TMP_Text MPSCount;

    #endregion serialized

    private Tweener fillTweener;

    #region properties

    public RectTransform FocusItem => _focusItem;
    /// <summary>
    /// Always null.
    /// </summary>
    public RectTransform FocusItemParent => null;

    #endregion properties

    #region inversion of control

    public void Hide(bool immediately) {
        if (immediately) {
            gameObject.SetActive(false);
        }
    }

    #endregion inversion of control

    #region interface

    public void Show(bool immediately) {
        if (immediately) {
            gameObject.SetActive(true);
        }
    }

    #region public methods

    /// <summary>
    /// The previous tween is killed, so only one fill animation runs at a time. Going from empty
    /// straight to full is applied at once: a fill of 0 with 1.3 clamps to 1 and sets 1 directly.
    /// Any other pair, such as 0.4 to 0.7, tweens linearly over 0.1 s.
    /// </summary>
    public void SetFillAmount(float amount) {
        amount = Mathf.Clamp01(amount);

        fillTweener?.Kill();
        if (Mathf.Approximately(fillImage.fillAmount, 0) && Mathf.Approximately(amount, 1)) {
            fillImage.fillAmount = 1;
        } else {
            fillTweener = fillImage.DOFillAmount(amount, 0.1f).SetEase(Ease.Linear);
        }
    }

    public void SetMoneyPerSecondCount(int count) {
        // For example, 250 gives Format.Number(250) followed by "/s".
        MPSCount.text = Format.Number(count) + "/s";
    }

    /// <summary>
    /// The parameter shadows the field, so this.level addresses the text component.
    /// </summary>
    public void SetLevel(int level) {
        this.level.text = "Lvl " + level;
    }

    #endregion public methods

    #endregion interface
}
