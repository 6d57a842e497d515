/*
 * Controls the level-end progress screen through a CanvasGroup taken in Awake. Hide fades the
 * screen out and blocks input, while Show restores input and alpha and lays out the next button in
 * its default or reward form. The next button runs a level-end rewarded ad whose callback routes
 * by game state. The lose-it button routes the same way, through a rewarded ad first when the
 * reward layout is active.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public partial class ScreenProgress : MonoBehaviour, IScreenElement
{
    [SerializeField] private Button nextButton;
    [SerializeField] private TextMeshProUGUI label;
    [SerializeField] private Image _nextButtonImage;
    [SerializeField] private TextMeshProUGUI _defaultNextButtonTitle;
    [SerializeField] private TextMeshProUGUI _rewardNextButtonTitle;
    [SerializeField] private Sprite _defaultNextButtonSprite;
    [SerializeField] private Sprite _rewardNextButtonSprite;
    [SerializeField] private Button loseItButton;
    private CanvasGroup canvasGroup;
    private bool _isRewardButton;
    public Button NextButton => nextButton;

    public void Hide(bool immediately)
    {
        StopAllCoroutines();
        // The alpha is set to zero and the group stops taking raycasts, so the hidden buttons take
        // no taps.
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;

    }

    private IEnumerator ShowCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        canvasGroup.alpha = 1;
    }

    public void Show(bool immediately)
    {
        StopAllCoroutines();
        // Raycasts come back at once even on the animated path, so the buttons take taps while the
        // screen is still invisible for 0.1 s.
        canvasGroup.blocksRaycasts = true;
        if (immediately)
        {
            canvasGroup.alpha = 1;
        }
        else
        {
            // The animated path shows the screen after a 0.1 s wait.
            StartCoroutine(ShowCoroutine());
        }
        UpdateNextButtonDisplay();
    }

    private void UpdateNextButtonDisplay()
    {

        // The reward layout disables the button and moves it to (-346, -130). The default layout
        // enables it at (0, -234), which also re-enables it after a click disabled it.
        if (_isRewardButton)
        {
            nextButton.interactable = false;
          
            nextButton.transform.localPosition = new Vector3(-346, -130, 0);
            _nextButtonImage.sprite = _rewardNextButtonSprite;
            _rewardNextButtonTitle.gameObject.SetActive(true);
            _defaultNextButtonTitle.gameObject.SetActive(false);
            nextButton.targetGraphic = _nextButtonImage;
        }
        else
        {
            nextButton.interactable = true;
            nextButton.transform.localPosition = new Vector3(0, -234, 0);
            _nextButtonImage.sprite = _defaultNextButtonSprite;
            _rewardNextButtonTitle.gameObject.SetActive(false);
            _defaultNextButtonTitle.gameObject.SetActive(true);
            nextButton.targetGraphic = _nextButtonImage;
        }
       
    }

    public void ShowButton()
    {

        nextButton.gameObject.SetActive(true);
        // A disabled Animator stops driving the button, so its animated properties keep their
        // current values.
        nextButton.GetComponent<Animator>().enabled = false;
    }

    private void Awake()
    {
        // canvasGroup must be set here, before Show or Hide runs, because both use it.
        canvasGroup = GetComponent<CanvasGroup>();
        nextButton.onClick.AddListener(OnNextButtonClick);
        loseItButton.onClick.AddListener(OnLoseItButtonClick);

    }
    void OnNextButtonClick()
    {
        // Disabled before the ad so a second tap cannot start another ad; only a later Show
        // restores it. The callback calls GoToNextLevel whatever the reward result.
        NextButton.interactable = false;
        var ads = AdsController.Instance;
        ads.RewardedCallback = (bool isRewarded) => GoToNextLevel(isRewarded);
        ads.ShowLevelEndRewarded("level_victory_button");
    }

    void OnLoseItButtonClick()
    {
        
        if (_isRewardButton)
        {
            var adsManager = AdsController.Instance;
            // The reward result is ignored, so navigation after the ad matches the path without an
            // ad.
            adsManager.RewardedCallback = (bool rewarded) =>
            {
                if (GameStateManager.State == GameState.Lose)
                {
                    UIScreens.Instance.GoToScreen(TypeScreen.FAIL_GAME, true);
                }
                else
                {
                    UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
                }
            };
            adsManager.ShowReward("level_lose_button");
        }
        else
        {
            if (GameStateManager.State == GameState.Lose)
            {
                UIScreens.Instance.GoToScreen(TypeScreen.FAIL_GAME, true);
            }
            else
            {
                UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
            }
        }
       
    }


    private void HandleOpenMechanic(bool isRewarded)
    {
        // Ignores the reward flag and always opens the pour HUD.
        UIScreens.Instance.GoToScreen(TypeScreen.POUR_HUD);
    }

    private void GoToNextLevel(bool isAdsDone)
    {
        // In the Level state nothing happens; any state other than Level and Lose goes to the
        // start screen.
        switch (GameStateManager.State)
        {
            case GameState.Level:
                return;
            case GameState.Lose:
                // Order matters: the Progress screen is shown first, and the revive prompt opens
                // last, on top.
                UIScreens.Instance.GoToScreen(TypeScreen.GAME_PROGRESS);
                UIScreens.Instance.GoToScreen(TypeScreen.FAIL_GAME);
                break;
            default:
                UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
                break;
        }
    }
}
