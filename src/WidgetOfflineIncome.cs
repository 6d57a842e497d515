/*
 * Shows the offline income dialog and pays out its money. Show resets visuals and state, rebinds
 * both buttons and runs Showing, which fades the background, scales the panels in and then pulses
 * the money bag. The agree button pays the default amount. The reward button pays default plus
 * _rewardMoneyBoost, but only after a rewarded video reports success. Both go through
 * StartSpawnMoneyProcess, which flies particles to the wallet icon, shakes the dialog and then
 * counts the wallet up by the whole amount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WidgetOfflineIncome : MonoBehaviour, IScreenElement
{
	[SerializeField] private Image _backgroundImage;
	[SerializeField] private Image _sheetImage;
	[SerializeField] private RectTransform _titlePart;
	[SerializeField] private RectTransform _moneyBagPart;
	[SerializeField] private Sprite[] _moneyBagSprites;
	[SerializeField] private Image _moneyBagImage;
	[SerializeField] private TextMeshProUGUI _defaultMoneyCountText;
	[SerializeField] private TextMeshProUGUI _rewardMoneyCountText;
	[SerializeField] private Button _agreeButton;
	[SerializeField] private Button _rewardButton;
	
	/// <summary>
	/// Added to the default income for the reward button: a default of 500 gives 600.
	/// </summary>
	[SerializeField] private int _rewardMoneyBoost = 100;
	
	[SerializeField] private RectTransform _moneyImageTransform;
	[SerializeField] private RectTransform _moneyRewardImageTransform;
	[SerializeField] private float _delayParticleMove;
	[SerializeField] private int _defaultMoneyParticlesCount;
	[SerializeField] private int _rewardMoneyParticlesCount;
	[SerializeField] private MoneyParticlePart _moneyParticlesPrefab;
	private float _particleDurationMove;
	private RectTransform _moneyTargetTransform;

	private int _defaultMoneyCount;
	private int _rewardMoneyCount;
	/// <summary>
	/// Blocks a second payout while particles are still spawning.
	/// </summary>
	private bool _isSpawnMoneyProcess;
	private Coroutine pulseCoroutine;
	
	public Action OnRewardCollect;

	public void Hide(bool immediately)
	{
		//dotween kill the entire sequence
		DOTween.Kill("offline_income_sc_hide_and_destroy");
		
		gameObject.SetActive(false);
	}

	public void Show(bool immediately)
	{
		gameObject.SetActive(true);
		_backgroundImage.color = new Color(0f,0f,0f,0);
		_titlePart.localScale=Vector3.zero;
		_moneyBagPart.localScale=Vector3.zero;
		_sheetImage.color = new Color(1f,1f,1f,0f);
		// A negative income is shown and paid as 0.
		_defaultMoneyCount = Math.Max(_defaultMoneyCount, 0);
		_isSpawnMoneyProcess = false;
		_agreeButton.interactable = _rewardButton.interactable = true;
		// The particle target is the first WidgetWallet found in the scene, looked up on each
		// Show.
		_moneyTargetTransform = FindObjectOfType<WidgetWallet>().MoneyImageTransform;
		
		_rewardMoneyCount = _defaultMoneyCount + _rewardMoneyBoost;
        FxPoolManager.DeSpawnUIAll();
        
        UpdateMoneyTexts();
        
        // Removing listeners first keeps repeated Show calls from stacking duplicate handlers.
        _agreeButton.onClick.RemoveAllListeners(); 
        _agreeButton.onClick.AddListener(OnAgreeButtonClick);
        
        _rewardButton.onClick.RemoveAllListeners(); 
        _rewardButton.onClick.AddListener(OnRewardButtonClick);
        
		StartCoroutine(Showing());
	}

	public void UpdateMoneyCount(int defaultMoney)
	{
		_defaultMoneyCount = defaultMoney;
		_rewardMoneyCount = _defaultMoneyCount + _rewardMoneyBoost;
		
		UpdateMoneyTexts();
	}

	private IEnumerator Showing()
	{
		_backgroundImage.DOFade(1, 0.25f)
			.SetId("offline_income_sc_hide_and_destroy")
			.OnComplete(()=>
			{
				_sheetImage.transform.DOScale(1, 0.5f)
					.SetEase(Ease.OutBack)
					.SetDelay(0.25f);
				_sheetImage.DOFade(1, 0.25f).SetDelay(0.25f);
				
				_titlePart?.DOScale(1, 0.5f)
					.SetEase(Ease.OutBack)
					.SetDelay(0.25f);
				_moneyBagPart.DOScale(1, 0.5f)
					.SetEase(Ease.OutBack)
					.SetDelay(0.25f)
					.OnComplete(()=> _moneyBagPart.GetComponent<Button>().enabled = true);
			});

		// The 1.2 s wait covers the 0.25 s fade, the 0.25 s delay and the 0.5 s scale, so pulsing
		// starts after the bag has popped in.
		yield return new WaitForSeconds(1.2f);

		pulseCoroutine = StartCoroutine(Pulse(_moneyBagImage.transform)); 
	}


    private IEnumerator Pulse(Transform pulseObject)
    {
		// Punches the bag every 1.5 s until a click stops pulseCoroutine.
		for (; ; )
		{
			DoTweenX.Punch(0.75f, a => pulseObject.localScale = a * Vector3.one, 0.1f, 0, 0, 0);

			yield return new WaitForSeconds(1.5f);
		}
    }

	private void UpdateMoneyBagImage()
	{
		// Steps one sprite per 10000 of default income, clamped to the array. For example, 25000
		// picks index 2, and any larger index uses the last sprite.
		_moneyBagImage.sprite = _moneyBagSprites[Mathf.Clamp(_defaultMoneyCount / 10000, 0, _moneyBagSprites.Length - 1)];
	}

	private void UpdateMoneyTexts()
	{
		_defaultMoneyCountText.text = Format.Number(_defaultMoneyCount);
		_rewardMoneyCountText.text = Format.Number(_rewardMoneyCount);
	}
	
	 private void OnAgreeButtonClick()
	{
        UVDebugLog.OnButtonClick(name, "agree_offline_dialog");
		PrefernceAds.SetBonusClaimed(true);
		
		StartSpawnMoneyProcess(_defaultMoneyCount, false, _moneyImageTransform);
		
		if (pulseCoroutine != null) { StopCoroutine(pulseCoroutine); }
	}

	private void OnRewardButtonClick()
	{
        UVDebugLog.OnButtonClick(name, "reward_offline_dialog");
        PrefernceAds.SetBonusClaimed(true);
        
		AdsController.Instance.ShowRewardVideo(("business money income"), "", (rewarded) =>
		{
			// A declined or failed video pays nothing, and the buttons stay active.
			if (rewarded)
			{
				StartSpawnMoneyProcess(_rewardMoneyCount, true,  _moneyRewardImageTransform, _rewardMoneyParticlesCount);
                OnRewardCollect?.Invoke();
                if (pulseCoroutine != null) { StopCoroutine(pulseCoroutine); }
			}
		});
    }


	private void StartSpawnMoneyProcess(int moneyCount, bool isAds, Transform spawnPoint, int count = 1, Action onComplete = null)
	{
		if (_isSpawnMoneyProcess) { return; }
		
		StartCoroutine(SpawnMoneyProcess(moneyCount, isAds, spawnPoint, count, onComplete));
	}
	
	private IEnumerator SpawnMoneyProcess(int moneyCount, bool isAds, Transform spawnPoint, int count = 1, Action onComplete = null)
	{
		_isSpawnMoneyProcess = true;
		_agreeButton.interactable = _rewardButton.interactable = false;

		// Each particle carries an integer share based on the default particle count: 1000 over 20
		// particles gives 50 each. The wallet is still raised by the whole moneyCount below.
		int boostMoney = moneyCount / _defaultMoneyParticlesCount;

		Vector2 spawnPos = spawnPoint.position;

		Sequence moneySequence = DOTween.Sequence();
		moneySequence.Append(transform.DOShakePosition(1f, new Vector3(20, 10, 0), 30, 0, false, true));

		// The ad payout shakes for three seconds instead of one.
		if (isAds)
		{
			moneySequence.Append(transform.DOShakePosition(1f, new Vector3(20, 10, 0), 30, 0, false, true));
			moneySequence.Append(transform.DOShakePosition(1f, new Vector3(20, 10, 0), 30, 0, false, true));
		}



		// Spawns the default particles plus count extras, one every 0.1 s; indices past the
		// default count are shining particles. With 20 default particles and count 1, 21 particles
		// take 2.1 s.
		for (int i = 0; i < _defaultMoneyParticlesCount + count; i++)
		{
			if (i<_defaultMoneyParticlesCount)
			{
				var currentMoneyObject = Instantiate(_moneyParticlesPrefab.gameObject, transform);
				MoneyParticlePart currentMoneyParticle = currentMoneyObject.GetComponent<MoneyParticlePart>();

				// Each particle calls back with a time d, at which a scale shake is inserted into
				// moneySequence.
				currentMoneyParticle.Initialize(spawnPos,
					_moneyTargetTransform.position,
					boostMoney,
					_particleDurationMove,
					d => moneySequence.Insert(d, transform.DOShakeScale(0.5f, .1f, 20, 45))
					);
			}
			else
			{
				MoneyParticlePart currentMoneyParticle = Instantiate(_moneyParticlesPrefab);
				currentMoneyParticle.transform.position = spawnPos;

				currentMoneyParticle.InitializeShining(boostMoney, _moneyTargetTransform,
					d => moneySequence.Insert(d, transform.DOShakeScale(0.5f, .1f, 20, 45)));
			}	



			yield return new WaitForSeconds(0.1f);
		}
		
		// The guard is released before the wallet update; the buttons stay off until the dialog is
		// shown again, so the income is paid once.
		_isSpawnMoneyProcess = false;
		
		yield return new WaitForSeconds(0.5f);
		
		// Counts the wallet up by the whole amount over 1 s, after a 0.5 s delay.
		UpdateMoneyWidgetField(moneyCount, isAds, 1);

		yield return new WaitForSeconds(2.5f);
		
		// Runs 2.5 s later, after the count-up has finished.
		onComplete?.Invoke();

	}

	private void UpdateMoneyWidgetField(int boostMoney, bool isAds, float durationUpdate, float delay= 0.5f)
	{
		
		int currentMoney = PlayerData.Instance.money.Value;
		// Works the same way as in the collector widget: absolute writes from this starting
		// balance, then the exact target on completion.
		int targetMoney = currentMoney + boostMoney;

		if (durationUpdate > 0)
			DOTween.To(() => currentMoney, v =>
				{
					currentMoney = v;
					PlayerData.Instance.money.Value = currentMoney;
				}, targetMoney, durationUpdate)
				.SetDelay(delay)
				.OnComplete(() => PlayerData.Instance.money.Value = targetMoney);
		else
			PlayerData.Instance.money.Value = targetMoney;
	}

}
