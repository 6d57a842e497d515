/*
 * Drives a fill bar for one pouring phase, with a slider marking a bad border and two smile icons
 * that pulse as the fill moves past it. Fill arrives in increments through AddFill, each tweened
 * onto the image, and Update raises OnComplete once the total reaches 1 or has not grown for over
 * a second. Completion fires only while IsProgress is set, so it must be set before filling, and
 * it clears itself on the first completion. A separate recording mode drives the image from
 * elapsed time instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PhaseProgressBar : MonoBehaviour
{
    [SerializeField] private Image _progressImage;
    [SerializeField] private Slider _borderSlider;
    [Header("Smile animation")]
    [SerializeField] private GameObject _smileAchievedEffectPrefab;
    [SerializeField] private RectTransform _goodSmileTransform;
    [SerializeField] private RectTransform _badSmileTransform;
    [SerializeField] private Image _goodSmileImage;
    [SerializeField] private Image _badSmileImage;
    [SerializeField] private Image _badSmileBackground;
    [SerializeField] private Image _goodSmileBackground;
    [SerializeField] private Color _startColor;
    [SerializeField] private Color _targetColor;
    public Text progressPhaseDescTxt;
    public Text fillAmountText;
    /// <summary>
    /// Latches the bad smile pulse so it plays once per crossing, and is cleared when the value
    /// falls back under the margin.
    /// </summary>
    private bool _isBadSmilePulsed;
    private bool _isGoodSmilePulsed;
    private float _startSmileWidth;
    private float _startSmileHeight;

    private bool _isSmilePulsed;
    private float _badBorderValue;

    /// <summary>
    /// Running total of all AddFill increments and the tween target. The image's fillAmount lags it
    /// by up to a quarter second.
    /// </summary>
    private float _fill;
    /// <summary>
    /// Time.time of the last AddFill, which Update uses to tell when the pour has stalled.
    /// </summary>
    private float _lastFillTime;

    public float BadBorderValue => _badBorderValue;
    public float FillAmount => _progressImage.fillAmount;

    public event Action OnComplete;
    public bool Active { get => gameObject.activeSelf; set => gameObject.SetActive(value); }
    public WaveData WaveData { get; set; }
    public bool IsWaveBlock { get; set; }
    public bool IsProgress { get; set; }

    /// <summary>
    /// While set, the bar records the time since, and shows it.
    /// </summary>
    public bool IsStartRecord { get; set; }
    private float _recordTime;

    /// <summary>
    /// The recorded time in hundredths of a second.
    /// </summary>
    public float GetTimeFormat() => _recordTime * 100f;

    /// <summary>
    /// The recorded time has passed the allowed area's end (in seconds).
    /// </summary>
    public bool IsExceptionArea(float min, float max) => _recordTime > max;

    public void Blink()
    {
        // Fades to transparent and back twice: four yoyo loops of 0.1 s end on the starting alpha
        // after 0.4 s in all.
        _progressImage.DOFade(0f, 0.1f).SetLoops(4, LoopType.Yoyo);
    }

    public void AddFill(float fill)
    {
        _fill += fill;
        _lastFillTime = Time.time;
        UpdatePgrogressBar(_fill);
    }

    /// <summary>
    /// Compares the running total, not the tweened image fill, against the wave's target.
    /// </summary>
    public bool IsProgressReachedTarget() => _fill >= WaveData.targetTimeImage;

    public void WaveTargetTimeReached() => Complete();

    private void Update()
    {
        if (IsStartRecord)
        {
            _recordTime += Time.deltaTime;
            // Elapsed seconds map straight onto the fill, so one second of recording shows a full
            // bar.
            _progressImage.fillAmount = _recordTime;
        }

        // The pour is over once the bar is full or has not risen for a second.
        if (_fill > 0f && (_fill >= 1f || Time.time - _lastFillTime > 1f))
            Complete();
    }

    private void Complete()
    {
        // This guard makes completion one-shot. Update keeps calling Complete every frame once its
        // condition holds, but only the first call with IsProgress set invokes OnComplete.
        if (!IsProgress)
            return;
        IsProgress = false;
        OnComplete?.Invoke();
    }

    void Awake()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the share of the count that the order's result did not spoil.
    /// </summary>
    public void Prepare(int count, IOrder order)
    {
        gameObject.SetActive(true);
        // For example, count 10 and a result of 3 give 0.7, and a result above count clamps to 0.
        UpdatePgrogressBar(Mathf.Clamp01(1f - (float)order.GetResult() / count));
    }

    public void Hide()
    {
        _progressImage.fillAmount = 0f;
        // Resets the border marker too, so a later Activate starts from a clean bar.
        _borderSlider.value = 0f;
        gameObject.SetActive(false);
    }

    public void Activate(float badBorderValue)
    {
        gameObject.SetActive(true);
        _badBorderValue = badBorderValue;
        UpdateBadBorder(_badBorderValue);
    }

    public void UpdatePgrogressBar(float barValue)
    {
        // The smile check uses the target value, so pulses fire at once rather than when the tween
        // arrives.
        CheckForPulseBadSmile(barValue);

        // Tweens from whatever fill is currently shown to the new value over 0.25 s.
        DOTween.To(
            () => _progressImage.fillAmount,       
            value => _progressImage.fillAmount = value,  
            barValue,                    
            0.25f                               
        );
    }

    private void CheckForPulseBadSmile(float barValue)
    {
        float barValueDifferend = barValue - _badBorderValue;
        // With a border of 0.6, a value of 0.75 (difference 0.15) pulses the bad smile once, and
        // later calls above the margin stay silent until the flag resets.
        if(barValueDifferend >= 0.1f && _isBadSmilePulsed == false)
        {
            PulseSmile(_badSmileTransform.GetComponent<Animator>(), _badSmileBackground, _targetColor);
            _isBadSmilePulsed = true;
        }

        if (barValueDifferend < 0.1f && _isBadSmilePulsed == true)
        {
            _isBadSmilePulsed = false;
        }

        // This check has no latch: the good smile pulses on every update at or under the border
        // once the value is at least 0.5, for example 0.55 against a 0.6 border.
        if(barValueDifferend <= 0f && barValue >= 0.5f)
        {
           PulseSmile(_goodSmileTransform.GetComponent<Animator>(), _goodSmileBackground, _targetColor);
        }
    }

    private void ResetRectOfSmile(RectTransform smileTransform)
    {
        // Tweens the uniform scale from the current x scale to 1 over 0.4 s, re-pinning the
        // captured local x and y on each step so the icon does not drift.
        float startScale = smileTransform.localScale.x;
        float currentX = smileTransform.localPosition.x;
        float currentY = smileTransform.localPosition.y;
        float currentWidth = smileTransform.rect.width;
        DOTween.To(
            () => startScale,              
            c => {
                smileTransform.localScale = new Vector3(c, c, c);
                smileTransform.localPosition = new Vector3(currentX, currentY, smileTransform.localPosition.z);
            }, 
            1f,                 
            0.4f                  
        );
    }

    private void PulseSmile(Animator smileAnimator, Image smileBackground, Color targetBackgroundColor)
    {
        smileAnimator.enabled = true;
        // Enabling the Animator first lets the trigger play even if the component was disabled.
        smileAnimator.SetTrigger("PULSE");
    }

    /// <summary>
    /// The bar items are hidden while the bar grows to 0.6 over 0.5 s, then snap to full size as
    /// the bar finishes at 1 over 0.2 s. Polling the flag keeps the coroutine running until each
    /// tween's OnComplete.
    /// </summary>
    private IEnumerator Showing()
    {
        ScaleBarItemsTo(Vector3.zero);
        Vector3 targetScale = new Vector3(0.6f, 0.6f, 0.6f);
        bool tweenIsDone = false;

        transform.DOScale(targetScale, 0.5f).OnComplete(() => { tweenIsDone = true; });

        while (!tweenIsDone)
        {
            yield return null;
        }

        ScaleBarItemsTo(Vector3.one);
        tweenIsDone = false;
        transform.DOScale(Vector3.one, 0.2f).OnComplete(() => { tweenIsDone = true; });

        while (!tweenIsDone)
        {
            yield return null;
        }
    }

    private IEnumerator Hidding()
    {
        bool tweenIsDone = false;

        // Shrinks the whole bar to nothing over 0.7 s, and the coroutine ends when the tween
        // completes.
        transform.DOScale(Vector3.zero, 0.7f).OnComplete(() => { tweenIsDone = true; });


        while (!tweenIsDone)
        {
            yield return null;
        }
    }

    private void ScaleBarItemsTo(Vector3 targetScale)
    {
        _goodSmileImage.transform.localScale = targetScale;
        _badSmileImage.transform.localScale = targetScale;
        _progressImage.transform.localScale = targetScale;
    }

    private void UpdateBadBorder(float badBorder)
    {
        _borderSlider.value = badBorder;
    }
}
