/*
 * Drives a progress bar and a flying-diamond particle effect. SetProgress stores the clamped
 * progress and widens the fill by moving its right anchor. StartSpawnDiamondsProcess allows one
 * pooled particle part at a time, guarded by _isSpawnMoneyProcess. That flag is set by
 * SpawnMoneyProcess and cleared when its part returns to the pool, or by OnEnable after a hide has
 * stopped the coroutine.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WidgetIdleProgress : MonoBehaviour, IScreenElement {
    #region serialized

    [Header("Progress bar")]
    [SerializeField]
    private Image _progressFill;

    [SerializeField]
    private RectTransform _progressTransform;

    [SerializeField]
    private RectTransform _progressPresentTransform;

    [SerializeField]
    private Image _focusItem;

    [SerializeField]
    private Slider _sliderInfo;

    [Header("Flying diamonds")]
    [SerializeField]
    private MoneyParticlePart _moneyParticlesPrefab;

    [SerializeField]
    private float _delayParticleMove;

    private float _particleDurationMove;
    /// <summary>
    /// True from the start of SpawnMoneyProcess until its part is returned; while it is true, new
    /// spawn requests are ignored.
    /// </summary>
    private bool _isSpawnMoneyProcess;
    private MoneyParticlePart _moneyPart;

    #endregion serialized

    #region properties and fileds

    private Tweener _tweener;

    private float _currentProgress;

    public Slider SliderInfo => _sliderInfo;

    public float CurrentProgressValue => _currentProgress;

    public Image FocusItem => _focusItem;

    #endregion properties and fileds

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

    public void SetProgress(float progress, bool updateSlider = false) {
        _currentProgress = Mathf.Clamp01(progress);
        // The fill's right anchor follows the clamped value: 0.25 puts anchorMax.x at a quarter of
        // the parent, and 1.4 puts it at 1.
        _progressFill.rectTransform.anchorMax = new Vector2(Mathf.Clamp01(progress), 1);
    }

    /// <summary>
    /// A count of 0 throws, and a call made while a spawn is running returns without effect. The
    /// count is written to the prefab before the coroutine instantiates a part from it.
    /// </summary>
    public void StartSpawnDiamondsProcess(Transform spawnPoint, Transform moneyTargetTransform, float targetValue, uint count = 1) {
        if (count == 0) {
            throw new Exception("Cannot spawn 0 money!");
        }

        if (_isSpawnMoneyProcess) {
            return;
        }

        _moneyParticlesPrefab.AmountOfParticles = (int)count;

        StartCoroutine(SpawnMoneyProcess(
            spawnPoint,
            moneyTargetTransform,
            targetValue,
            count
        ));
    }

    #endregion public methods

    #endregion interface

    #region private methods

    private void ProgressBarPunch() {
    }

    private void OnEnable() {
        // A spawn cut off by a hide stopped with its coroutine: its part goes back to the pool
        // and spawns are taken again.
        if (_isSpawnMoneyProcess) {
            _moneyPart.Return();
            _isSpawnMoneyProcess = false;
        }
    }

    /// <summary>
    /// The part stays out for ten times _particleDurationMove seconds of scaled time before going
    /// back to the pool.
    /// </summary>
    private IEnumerator SpawnMoneyProcess(Transform spawnPoint, Transform moneyTargetTransform, float progressByOne, uint count = 1) {
        _isSpawnMoneyProcess = true;

        _moneyPart = PoolableObject.Instantiate(_moneyParticlesPrefab, transform);

        yield return new WaitForSeconds(_particleDurationMove * 10f);
        _moneyPart.Return();

        _isSpawnMoneyProcess = false;
    }

    #endregion private methods
}
