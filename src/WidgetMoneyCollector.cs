/*
 * Spawns one money particle at a given point and raises the player's money by the given count with
 * a tweened count-up. Show and Hide only toggle the object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WidgetMoneyCollector : MonoBehaviour, IScreenElement
{
	[SerializeField] MoneyParticlePart _moneyParticlesPrefab;

	public void Hide(bool immediately)
	{
		gameObject.SetActive(false);
	}

	public void Show(bool immediately)
	{
		gameObject.SetActive(true);
	}

	public void CollectMoney
	(
		Vector3 moneySpawnPos, 
		Vector3 moneyTargetPos, 
		int moneyCount, 
		int walletCount = 20, 
		float walletUpdateDelay = 1f
	)
	{
		StartCoroutine(SpawnMoneyProcess(moneySpawnPos, moneyTargetPos, moneyCount, walletCount, walletUpdateDelay));
	}

	private IEnumerator SpawnMoneyProcess
	(
		Vector3 moneySpawnPos,
		Vector3 moneyTargetPos,
		int moneyCount,
		int walletCount = 20,
		float walletUpdateDelay = 1f
	)
	{

		// Waits one frame before spawning the particle.
		yield return 0;

		MoneyParticlePart moneyParticle = Instantiate(_moneyParticlesPrefab);

		moneyParticle.transform.position = moneySpawnPos;

		moneyParticle.Init(moneyCount);
	
		UpdateMoneyWidgetField(moneyCount, 1f, walletUpdateDelay);
	}

	private void UpdateMoneyWidgetField(int boostMoney, float durationUpdate, float delay = 0.5f)
	{
		int currentMoney = PlayerData.Instance.money.Value;
		// The tween writes absolute values starting from the balance read here, and OnComplete
		// writes the exact target again. For example, 1200 plus 300 ends at 1500 one second after
		// the delay.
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
