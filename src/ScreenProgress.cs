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
        // Only the alpha is set to zero. The GameObject stays active and the buttons can still
        // receive input.
        canvasGroup.alpha = 0;

    }

    private IEnumerator HideCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
    }

    public void Show(bool immediately)
    {
        StopAllCoroutines();
        if (immediately)
        {
            canvasGroup.alpha = 1;
        }
        else
        {
            // The animated path runs a 0.1 s wait that never restores the alpha, so the screen
            // becomes visible only through an immediate show.
            StartCoroutine(HideCoroutine());
        }
        UpdateNextButtonDisplay();
    }

    private void UpdateNextButtonDisplay()
    {

        if (_isRewardButton)
        {
            nextButton.interactable = false;
          
            // The reward layout moves the next button left of center and makes it non-interactive.
            // The default layout centers it lower and enables it.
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
        // Disables the Animator so it no longer drives the button's transform after activation.
        nextButton.GetComponent<Animator>().enabled = false;
    }

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();

    }
    void OnNextButtonClick()
    {
        // Blocks repeat taps while the rewarded ad runs. GoToNextLevel is called with the ad
        // result whether or not a reward was given.
        NextButton.interactable = false;
        var ger = GameManager.Instance.MainManager.AdsManager;
        ger.RewardedCallback = (bool isRewarded) => GoToNextLevel(isRewarded);
        ger.ShowLevelEndRewarded("level_victory_button");
    }

    void OnLoseItButtonClick()
    {
        
        if (_isRewardButton)
        {
            var adsManager = GameManager.Instance.MainManager.AdsManager;
            // In reward mode the ad result is ignored: a loss reopens revive, and any other state
            // returns to the menu.
            adsManager.RewardedCallback = (bool rewarded) =>
            {
                if (GameManager.Instance.CurrentLevel.CurrentLevelState == GameState.Lose)
                {
                    (GameManager.Instance.CurrentLevel.UIManager as GameUIManager).ShowRevive(true);
                }
                else
                {
                    GameManager.Instance.SwitchToState(GameState.Menu);
                }
            };
            adsManager.ShowReward("level_lose_button");
        }
        else
        {
            if (GameManager.Instance.CurrentLevel.CurrentLevelState == GameState.Lose)
            {
                (GameManager.Instance.CurrentLevel.UIManager as GameUIManager).ShowRevive(true);
            }
            else
            {
                GameManager.Instance.SwitchToState(GameState.Menu);
            }
        }
       
    }


    private void HandleOpenMechanic(bool isRewarded)
    {
        GameManager.Instance.CurrentLevel.UIManager.ShowScreen(ScreenType.Pour);
    }

    private void GoToNextLevel(bool isAdsDone)
    {
        var state = GameManager.Instance.CurrentLevel.CurrentLevelState;

        var gameUIManager = GameManager.Instance.CurrentLevel.UIManager as GameUIManager;
        switch (state)
        {
            // While the level is still running, nothing happens.
            case GameState.Level:
                return;
            case GameState.Lose:
                // Order matters: the end-level state changes first, then the Progress screen is
                // shown, and the revive prompt opens last, on top.
                gameUIManager.OnEndLevelScreenStateChange();
                gameUIManager.ShowScreen(ScreenType.Progress);
                gameUIManager.ShowRevive();
                break;
            default:
                GameManager.Instance.SwitchToState(GameState.Menu);
                break;
        }
    }
}
