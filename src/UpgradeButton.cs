/*
 * A CustomButton that slides between a closed anchor and an open anchor, swaps between its own
 * Vision and openedButton's Vision, and shows the price, level and one of three purchase states.
 * OpenButton and CloseButton both go through MoveButton, which either snaps the button into place
 * or starts AnimationCoroutine. That coroutine ignores clicks through the locked flag while
 * sliding, then starts an endless scale pulse. SetButtonState plays a sprite sequence for each new
 * state and skips repeats. ShowNotEnoughMoney swaps the price for a message for about 2.6 seconds
 * using LeanTween scale animations.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UpgradeButton : CustomButton {
    public CustomButton OpenedButton { get { return this.openedButton; } }

    [SerializeField]
    private TMP_Text levelNumber;
    
    [SerializeField]
    private TMP_Text price;
    
    [SerializeField]
    private RectTransform infoPanel;
    
    [SerializeField]
    private RectTransform rewardInfo;
    
    [SerializeField]
    private RectTransform moneyInfo;
    
    [SerializeField]
    private TMP_Text notEnoughMoneyText;

    [SerializeField]
    private Sprite[] buyButtonSprites;
  
    [SerializeField]
    private Sprite[] rewardButtonSprites;
   
    [SerializeField]
    private Sprite[] noMoneyButtonSprites;
    
    [SerializeField]
    private float spritesChangeSpeed;
   
    [SerializeField]
    private CustomButton openedButton;

    [SerializeField]
    private RectTransform visionTransform;

    [SerializeField]
    private Image image;

    [SerializeField]
    private Transform closePosition;

    [SerializeField]
    private Transform openPosition;

    private float scale = 1f;
    private bool locked;
    private Vector3 lerpStartPos;
    private Vector3 lerpEndPos;

    public RectTransform VisionTransform => this.visionTransform;

    public bool isOpened { get; private set; }
    
    public bool InTutorialFocus { get; set; }

    protected override void OnEnable() {
        // currentButtonState starts as Reward (0), so the first enable switches the button to
        // Money. Later enables skip this call while the state is still Money.
        this.SetButtonState(ButtonState.Money, true);
        // Stopping coroutines and resetting scale and position leaves the button at rest, at the
        // anchor that matches isOpened.
        this.StopAllCoroutines();
        this.scale = 1f;
        this.transform.localScale = Vector3.one;
        if (!this.isOpened)
            this.transform.position = this.closePosition.position;
        else
            this.transform.position = this.openPosition.position;
    }

    public ButtonState currentButtonState { get; private set; }
    
    private IEnumerator AnimationCoroutine()
    {
        // While locked is true, OnPointerClick ignores clicks.
        this.locked = true;

        var journey = 0f;
        
        while (journey <= 1f) {
            // Each physics step adds fixedDeltaTime / 0.3, so the slide lasts about 0.3 seconds.
            // With a fixedDeltaTime of 0.02, each step adds 0.0667, which takes about 15 steps.
            journey += Time.fixedDeltaTime / 0.3f;
            this.transform.position = Vector3.LerpUnclamped(this.lerpStartPos, this.lerpEndPos, journey);
            
            yield return new WaitForFixedUpdate();
        }

        this.locked = false;
        
        // The handle is kept so MoveButton can stop the pulse before the next slide.
        this.animationCoroutine = StartCoroutine(this.Animation());
    }

    /// <summary>
    /// While shown, the button breathes gently around its size.
    /// </summary>
    private IEnumerator Animation()
    {
        while (true) {
            // Scale swings between 0.95 and 1.05 with a period of about 1.57 seconds.
            this.scale = 1f + 0.05f * Mathf.Sin(Time.time * 4f);
            this.transform.localScale = Vector3.one * this.scale;
            yield return null;
        }
    }

    private Tweener NEMMovetweener;
    private Tweener NEMAlphatweener;
    private Coroutine animationCoroutine;

    public override void OnPointerClick(PointerEventData eventData) {
        if (!this.locked)
            InvokeOnClickAction();
    }

    public void SetActive(bool active) {
        this.VisionTransform.gameObject.SetActive(active);
        if(this.openedButton)
            this.openedButton.SetActive(active);
    }
    
    public void SetPrice(string price) {
        this.price.text = price;
    }

    public void SetLevel(int level) {
        this.levelNumber.text = "Lvl " + level;
    }

    public void OpenButton(bool immediately = false) {
        MoveButton(true, immediately);
    }


    public void CloseButton(bool immediately = false) {
        MoveButton(false, immediately);
    }

    /// <summary>
    /// Slides the button to its open or closed anchor, or puts it there at once.
    /// </summary>
    private void MoveButton(bool open, bool immediately) {
        // isOpened is set before UpdateButtonVision so the matching visual shows at once.
        this.isOpened = open;
        UpdateButtonVision();
        if (this.animationCoroutine != null)
            StopCoroutine(this.animationCoroutine);
        this.lerpStartPos = this.transform.position;
        this.lerpEndPos = (open ? this.openPosition : this.closePosition).position;
        // An inactive object cannot run coroutines, so a hidden button snaps straight to its
        // anchor.
        if (immediately || !gameObject.activeInHierarchy)
            this.transform.position = this.lerpEndPos;
        else
            StartCoroutine(AnimationCoroutine());
    }

    private void UpdateButtonVision() {
        // Shows openedButton's Vision when open and this button's own Vision when closed.
        if(this.openedButton)
            this.openedButton.Vision.gameObject.SetActive(this.isOpened);
        this.Vision.gameObject.SetActive(!this.isOpened);
    }

    public void SetButtonState(ButtonState state, bool immediately = false)
    {
        // Repeating the current state does nothing, so its sprite sequence does not replay.
        if (this.currentButtonState == state)
            return;
        
        this.notEnoughMoneyText.gameObject.SetActive(false);
        this.infoPanel.localScale = Vector3.one;
        switch (state)
        {
            case ButtonState.Reward:
                {
                    this.price.gameObject.SetActive(true);
                    this.moneyInfo.gameObject.SetActive(false);
                    this.rewardInfo.gameObject.SetActive(true);
                    // "Free" overwrites the price text, and switching to Money or NoMoney does not
                    // restore it, so SetPrice has to be called again.
                    price.text = "Free";
                    AnimateButton(this.rewardButtonSprites, false, immediately);
                }
                break;
            case ButtonState.Money:
                {
                    this.price.gameObject.SetActive(true);
                    this.moneyInfo.gameObject.SetActive(true);
                    this.rewardInfo.gameObject.SetActive(false);
                    AnimateButton(this.buyButtonSprites, false, immediately);
                }
                break;
            case ButtonState.NoMoney:
                {
                    this.price.gameObject.SetActive(true);
                    this.moneyInfo.gameObject.SetActive(true);
                    this.rewardInfo.gameObject.SetActive(false);
                    AnimateButton(this.noMoneyButtonSprites, false, immediately);
                }
                break;
            default:
                break;
        }

        currentButtonState = state;
    }

    public void ShowNotEnoughMoney()
    {
        // The panel grows from zero to full size in 0.3 seconds with an overshoot. After a 2
        // second delay it shrinks back to zero, and only then do the price and message swap back.
        // The panel stays at scale zero until SetButtonState resets it.
        this.infoPanel.localScale = Vector3.one;
        this.price.gameObject.SetActive(false);
        this.notEnoughMoneyText.gameObject.SetActive(true);
        this.infoPanel.localScale = Vector3.zero;
        this.infoPanel.gameObject.LeanScale(Vector3.one, .3f).setEaseOutBack();
        this.infoPanel.gameObject.LeanScale(Vector3.zero, .3f).setDelay(2f).setOnComplete(
        () => {
            this.price.gameObject.SetActive(true);
            this.notEnoughMoneyText.gameObject.SetActive(false);
        });
    }

    private void AnimateButton(Sprite[] sprites, bool reverse = false, bool punchAfteranimation = true)
    {
        StartCoroutine(SpriteChangeAnimation(sprites, reverse, punchAfteranimation));
    }

    /// <summary>
    /// Shows each sprite in order for spritesChangeSpeed real seconds, so the timing ignores
    /// timeScale. With reverse set, it then plays them backwards. For example, 3 sprites at 0.1
    /// seconds take 0.3 seconds forward, or 0.6 seconds reversed. With no image assigned, it only
    /// waits.
    /// </summary>
    private IEnumerator SpriteChangeAnimation(Sprite[] sprites, bool reverse = false, bool punchAfteranimation = true)
    {
        foreach(var sprite in sprites)
        {
            if(this.image)
                this.image.sprite = sprite;
            yield return new WaitForSecondsRealtime(this.spritesChangeSpeed);
        }

        if (reverse)
        {
            for (int spriteIndex = sprites.Length - 1; spriteIndex >= 0; spriteIndex--)
            {
                if(this.image)
                    this.image.sprite = sprites[spriteIndex];
                yield return new WaitForSecondsRealtime(this.spritesChangeSpeed);
            }
        }
    }

    public enum ButtonState {
        Reward = 0,
        Money = 1,
        NoMoney = 2,
    }
}
