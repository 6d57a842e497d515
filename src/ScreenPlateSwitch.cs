/*
 * Drives a gameplay HUD panel that registers itself with the InputController on Awake, passes
 * screen tap and release events to whoever subscribes to its actions, and manages a tap tutorial,
 * a looping hold tutorial and a next button. Hide resets the shared flags so that ShowNextButton
 * can reveal the button and tutorials once; later calls are ignored until the next Hide. The hold
 * tutorial runs as a coroutine that StopHoldTutorial ends by clearing a shared flag. Show and
 * ShowNextButton also cut it short through StopAllCoroutines.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class ScreenPlateSwitch : MonoBehaviour, IScreenElement
{
    public enum TypeButton
    {
        Inactive,
        Active,
        Ads,
    }
    public Action OnScreenTapped;
    public Action OnScreenUp;
    public Action OnScreenDrag;
    [SerializeField] private Image holdtoPour;
    [SerializeField] private GameObject finger;
    [SerializeField] private GameObject Circle;
    [SerializeField] private CustomButton nextButton;
    public CustomButton NextButton
    {
        get
        {
            return nextButton;
        }
    }
    [SerializeField] private CanvasGroup _tapTutorial;
    [SerializeField] private CanvasGroup _holdTutorial;
    [SerializeField] private RectTransform _holdFinger;

    private bool _isNextButtonShowed;
    private bool _isTutorialHided;
    private Vector3 _fingerStartPosition;
    private Vector3 _fingerTargetPosition;
    [SerializeField] private GameObject _activeButton;
    [SerializeField] private GameObject _adsButton;
    [SerializeField] private GameObject _inactiveButton;
    private Coroutine _holdTutorialCor;
    private bool _isInHoldTutorial;
    private bool _isTapTutorialFinished;
    private void Awake()
    {
        // Registers this panel as the input controller's plate-switch target, then Hide(true)
        // deactivates the object until Show is called; the hold tutorial starts transparent and
        // the fill image starts empty.
        var inputController = FindObjectOfType<InputController>();
        inputController.PlateSwitch = this;
        Hide(true);
        _holdTutorial.alpha = 0;
        holdtoPour.fillAmount = 0;
    }
    public void Show(bool immediately)
    {
        // StopAllCoroutines ends any running hold-tutorial loop without its fade-out, and
        // Hide(true) resets the next-button flags before the object is reactivated below.
        StopAllCoroutines();
        Hide(true);
        NextButton.SetInteractable(false);
        NextButton.Visual.visual2.transform.localScale = Vector3.one;
        NextButton.Visual.visual2.color = GameConfig.DEFAULT_NEXT_BUTTON_COLOR;
        // With immediately both tutorials appear at full alpha and the next button object is
        // active at once; otherwise they start transparent and the button object stays inactive.
        _tapTutorial.alpha = immediately ? 1 : 0;
        _holdTutorial.alpha = immediately ? 1 : 0;

        gameObject.SetActive(true);
        if (!immediately)
        {
            NextButton.gameObject.SetActive(false);
            StartCoroutine(ShowScreenC());
        }
        else
        {
            NextButton.gameObject.SetActive(true);
        }
    }
    public void FinishTutorilTap()
    {
        _isTapTutorialFinished = true;
        _tapTutorial.alpha = 0;
    }
    public void SetNextButtonAs(TypeButton active, Action onClick)
    {
        // Each case chooses which of the three button variants is active and sets nextButton's
        // label, tint and icon: Ads shows the FREE label with its icon, and Active tints the
        // button with the palette red.
        switch (active)
        {
            case TypeButton.Inactive:
                _activeButton.SetActive(false);
                _inactiveButton.SetActive(true);
                nextButton.GetComponent<Image>().color = Color.white;
                nextButton.Visual.visual.text = "NEXT";
                nextButton.Visual.icon.gameObject.SetActive(false);
                _adsButton.SetActive(false);
                break;

            case TypeButton.Active:
                _activeButton.SetActive(true);
                _inactiveButton.SetActive(false);
                nextButton.Visual.visual.text = "NEXT";
                nextButton.GetComponent<Image>().color = Palette.Current.Red;
                nextButton.Visual.icon.gameObject.SetActive(false);
                _adsButton.SetActive(false);
                break;
            case TypeButton.Ads:
                _activeButton.SetActive(false);
                _inactiveButton.SetActive(false);
                nextButton.Visual.visual.text = "FREE";
                nextButton.Visual.icon.gameObject.SetActive(true);
                nextButton.GetComponent<Image>().color = Color.white;
                _adsButton.SetActive(true);
                break;
        }
    }
    public void ShowHoldToPlayTutorial(Vector3 startPisition, Vector3 endPosition)
    {
        // Makes the hold-to-pour image fully opaque while keeping its RGB, and stores the finger's
        // two anchor positions for the loop; StartCoroutine needs this object to be active.
        var c = holdtoPour.color;
        c.a = 1;
        holdtoPour.color = c;
        _fingerStartPosition = startPisition;
        _fingerTargetPosition = endPosition;
        _holdTutorialCor = StartCoroutine(HoldToPlayTutorial());
    }
    public void StopHoldTutorial()
    {
        // Clearing the flag ends the running loop after its current wait.
        _isInHoldTutorial = false;
    }
    IEnumerator HoldToPlayTutorial()
    {

        DOTween.Sequence()
      .Append(_holdTutorial.DOFade(1, 0.2f))
      .Play();

        // The finger alternates between two legs: toward the target over 0.5 s, then a 0.8 s wait;
        // back to the start over 0.2 s, then a 0.5 s wait. One cycle lasts 1.3 s, after a first
        // 0.5 s delay that lets the 0.2 s fade-in finish.
        bool toEnd = true;
        _isInHoldTutorial = true;
        yield return new WaitForSeconds(0.5f);
        while (_isInHoldTutorial)
        {
            DOTween.Sequence()
           .Append(_holdFinger.DOAnchorPos(toEnd ? _fingerTargetPosition : _fingerStartPosition, toEnd ? 0.5f : 0.2f))
            .Play();

            if (toEnd)
            {
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            toEnd = !toEnd;
        }

        // Reached only when the loop exits through the flag; a stop through StopAllCoroutines or
        // deactivation skips this fade-out.
        DOTween.Sequence()
     .Append(_holdTutorial.DOFade(0, 0.2f))
     .Play();


    }

    public void ShowNextButton(bool ignoreBools = false)
    {
        // Passes only once per Hide, because Hide sets _isTutorialHided and this method clears it
        // below.
        if (!_isTutorialHided)
        {
            return;
        }

        if (!ignoreBools && (_isNextButtonShowed || !_isTapTutorialFinished))
        {
            return;
        }

        // StopAllCoroutines also ends a running hold-tutorial loop; the three tweens then scale
        // the button to 1 and fade both tutorials in over 0.2 s.
        StopAllCoroutines();
        _isNextButtonShowed = true;
        _isTutorialHided = false;
        DOTween.Sequence()
         .Append(NextButton.transform.DOScale(1, 0.2f))
         .Play();
        DOTween.Sequence()
         .Append(_tapTutorial.DOFade(1, 0.2f))
         .Play();
        DOTween.Sequence()
         .Append(_holdTutorial.DOFade(1, 0.2f))
         .Play();
    }

    public void Hide(bool immediately)
    {
        // Resetting these flags re-arms ShowNextButton; deactivating the GameObject also stops its
        // coroutines.
        _isTapTutorialFinished = true;
        _isNextButtonShowed = false;
        _isTutorialHided = true;
        gameObject.SetActive(false);
    }
    private IEnumerator ShowScreenC()
    {
        yield return null;
    }
    private IEnumerator HideScreenC()
    {
        yield return null;
    }
    /// <summary>
    /// Passes the event on to OnScreenTapped subscribers; with no subscriber nothing happens.
    /// </summary>
    public void OnScreenTapHandler()
    {
        OnScreenTapped?.Invoke();
    }

    public void OnScreenUpHander()
    {
        OnScreenUp?.Invoke();
    }
}
