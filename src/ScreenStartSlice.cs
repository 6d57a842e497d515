/*
 * Runs the start screen, where a level label, a hold-to-start panel and a settings panel with
 * sound and vibration toggles share one slot. Start wires the buttons, writes the level label and
 * sets each "off" overlay from the saved flags. The settings button swaps which of the two panels
 * is active and bounces the one now shown, using isSettingsOpened to pick the direction. The sound
 * and vibration buttons flip a flag in SaveController and then scale that flag's overlay to match.
 */
using DG.Tweening;
using SaveSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScreenStartSlice : MonoBehaviour, IScreenElement
{
    [Header("Buttons")]
    [SerializeField]
    private Button holdToStartButton;
    
    [SerializeField]
    private Button settingsButton;
    
    [SerializeField]
    private Button soundButton;

    [SerializeField]
    private Button vibrationButton;
    

    [Header("Rects")]
    [SerializeField]
    private RectTransform holdToStart;
    
    [SerializeField]
    private RectTransform settings;
    
    [SerializeField]
    private TMP_Text levelNumberText;
    
    
    [Header("Images")]
    [SerializeField]
    private Image soundButtonOff;
    
    [SerializeField]
    private Image vibrationButtonOff;
    
    
    /// <summary>
    /// Tells OnSettings which panel is showing, so each click takes the other branch.
    /// </summary>
    private bool isSettingsOpened;
    private bool isInSettingsAnimation;

    private void Start()
    {
        SetListenersToButtons();
        
        // The label shows GetCurrentLevelNumber plus one, so a value of 0 reads "LEVEL 1".
        levelNumberText.text = $"LEVEL {Singleton<LevelsController>.Instance.GetCurrentLevelNumber() + 1}";

        // A zero-duration DOScale sets the scale at once: scale 0 hides the "off" overlay while
        // vibration is on, and scale 1 shows it while vibration is off.
        if (SaveController.IsVibrationOn)
            vibrationButtonOff.transform.DOScale(0, 0);
        else
            vibrationButtonOff.transform.DOScale(1, 0);
        
        if (SaveController.IsMusicOn)
            soundButtonOff.transform.DOScale(0, 0);
        else
            soundButtonOff.transform.DOScale(1, 0);
    }

    /// <summary>
    /// Show and Hide ignore the immediately flag and only toggle the object.
    /// </summary>
    public void Hide(bool immediately) => gameObject.SetActive(false);

    public void Show(bool immediately) => gameObject.SetActive(true);
    
    private void SetListenersToButtons()
    {
        // An unassigned button is skipped rather than throwing when its listener is added.
        if (holdToStartButton != null)
            holdToStartButton.onClick.AddListener(OnTapToStart);

        if (settingsButton != null)
            settingsButton.onClick.AddListener(OnSettings);
        
        if (soundButton != null)
            soundButton.onClick.AddListener(OnSound);
        
        if (vibrationButton != null)
            vibrationButton.onClick.AddListener(OnVibration);
    }

    private void OnTapToStart()
    {
        GameCycle.Instance.LoadFirst();
    }

    private void SetSettingsButtons()
    {
        
    }
    
    private void OnSettings()
    {
        Debug.Log(isInSettingsAnimation);
        if (!isInSettingsAnimation)
        {
            // Opening hides hold-to-start, then moves the settings panel to y 350 over 0.6 s and
            // back to 175 over another 0.6 s.
            if (!isSettingsOpened)
            {
                holdToStart.gameObject.SetActive(false);
                settings.gameObject.SetActive(true);
        
                settings.DOAnchorPosY(350, 0.6f).OnComplete(() => 
                { 
                    settings.DOAnchorPosY(175, 0.6f);
                });
            }
            else
            {
                // Closing swaps the panels back and bounces hold-to-start: 0.4 s up to 350, then
                // 0.2 s down to 175.
                holdToStart.gameObject.SetActive(true);
                settings.gameObject.SetActive(false);
                holdToStart.DOAnchorPosY(350, 0.4f).OnComplete(() =>
                    {
                        holdToStart.DOAnchorPosY(175, 0.2f);
                    }
                );
            }

            isSettingsOpened = !isSettingsOpened;
            
            Debug.Log(isInSettingsAnimation);
        }
    }

    private void OnSound()
    {
        if (SaveController.IsMusicOn)
        {
            SaveController.IsMusicOn = false;
        }
        else
        {
            SaveController.IsMusicOn = true;
        }
        
        // The overlay is tweened after the flag changes, so it shows the new state: music on
        // scales the overlay to 0.
        if (SaveController.IsMusicOn)
            soundButtonOff.transform.DOScale(0, 0.5f);
        else
            soundButtonOff.transform.DOScale(1, 0.5f);
        
    }

    private void OnVibration()
    {
        SaveController.IsVibrationOn = !SaveController.IsVibrationOn;

        if (SaveController.IsVibrationOn)
            vibrationButtonOff.transform.DOScale(0, 0.5f);
        else
            vibrationButtonOff.transform.DOScale(1, 0.5f);
    }
}
