/*
 * Acts as the screen element for the bonus gameplay view, with home and pause buttons that switch
 * screens through the UIScreens singleton. A delayed show waits briefly and then builds an
 * animator sequence and controller on the object at run time. Hiding always just deactivates the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Simple.Screen;
using DG.Tweening;
using TMPro;

public class ScreenBonusGameplay : MonoBehaviour, IScreenElement
{
    [SerializeField] private Button homeButton;
    [SerializeField] private Button _pauseButton;
    [SerializeField] private RectTransform emojiPosition;
    [SerializeField] private RectTransform strip;
    [SerializeField] private RectTransform stripBonusLevelText;
    [SerializeField] private RectTransform bonusLevelText;
    [SerializeField] private TextMeshProUGUI label0;
    [SerializeField] private TextMeshProUGUI label1;

    public RectTransform EmojiPosition => emojiPosition;
    void Start()
    {
        homeButton.onClick.AddListener(OnHomeButton);
        _pauseButton.onClick.AddListener(OnPauseButton);
        
        // Both labels start blank at Start.
        label0.text = "";
        label1.text = "";
    }
    
    /// <summary>
    /// An immediate show only activates the object; the delayed path also adds the animation
    /// components.
    /// </summary>
    public void Show(bool immediately)
    {
        gameObject.SetActive(true);
        if(immediately)
        {
            return;
        }
        StartCoroutine(ShowCoroutine());
    }

    private IEnumerator ShowCoroutine()
    {
        // A realtime wait, so the delay still elapses when the time scale is zero.
        yield return new WaitForSecondsRealtime(0.3f);

        var rectTransform = GetComponent<RectTransform>();
        {
            // Each delayed Show adds another sequence component and controller component to this
            // object.
            var sequence = rectTransform.gameObject.AddComponent<UIAnimatorSequence>();
        
            var begin = new AnimationSetting();
            var end = new AnimationSetting();
        
            begin.Scale = Vector3.one;
            end.Scale = Vector3.one;
        
            // Begin and end share identical settings: top-left anchor, zero offset and unit scale.
            begin.Anchor = new Vector2(0, 1);
            begin.AnchorPosition = new Vector2(0, 0);
            end.Anchor = new Vector2(0, 1);
            end.AnchorPosition = new Vector2(0, 0);
            
            var keyDelayDuration = 0.3f;
            // The key starts after 0.06 s, a fifth of 0.3, and lasts 0.3 s.
            var keyElement = new KeyElement() { Begin = begin, End = end, BeginDelay = keyDelayDuration * 0.20f, Duration = keyDelayDuration};
            sequence.AddKey(keyElement);
        
            var controller = rectTransform.gameObject.AddComponent<UIAnimatorControllerST>();
            controller.begin = begin;
            controller.end = end;
        
            controller.Begin2End2Physical();
            controller.AnimationTo(begin);
            controller.AnimationTo(end);
        }
        
    }

    public void Hide(bool immediately)
    {
        // Ignores the immediately flag, so there is no hide animation.
        gameObject.SetActive(false);
    }
    
    private void OnHomeButton()
    {
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);
    }

    private void OnPauseButton()
    {
        UIScreens.Instance.GoToScreen(TypeScreen.PAUSE_HUD);
    }
}
