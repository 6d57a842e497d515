using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Idle
{
	public partial class IdleModel : Singleton<IdleModel>
	{
		[Serializable]
		public class PathModel
		{
			public string name;

			public float lenght;
		}

		[Serializable]
		public class SlotModel
		{
			public string name;

			[HideInInspector]
			public string customer;

			public string path;

			public float modify;

			public bool IsNonEmpty => !string.IsNullOrEmpty(customer);
		}

		[Serializable]
		public partial class CutomerModel
		{
			public float distanceOnPath;

			public int directionOnPath;

			public float lenghtPath;

			public string path;

			public string slot;

			public string name;

			[SerializeField]
			private long lastTimeReward;

			[SerializeField]
			private long lastTimeMove;

			[SerializeField]
			private float resultReward;

			[NonSerialized]
			public Customer customerView;

			[NonSerialized]
			public CustomerSlot slotView;

			public float timeViewMoneyReward;

			/// <summary>
			/// A customer within 1 unit of the path end counts as released. For example, with
			/// lenghtPath 20, distance 19 is released.
			/// </summary>
			public bool IsReleased => distanceOnPath + 1f >= lenghtPath;

			public void Tick(IdleModel model)
			{
				// Released customers add to totalReward on every tick without a delay, and never
				// add to resultReward.
				if (IsReleased)
				{
					// Falls back to level 1 when there is no player, profile or progress.
					float num = model.IdleProgress.calc.EvaluateRewardCustomer(Game.instance.GetPlayer()?.profile?.progress?.level ?? 1) * model.modify;
					model.totalReward += num;
					return;
				}
				DateTime startDate = DateTime.Now;
				if (lastTimeReward > 0)
				{
					startDate = DateTimeExtensions.FromUnixTimeSeconds(lastTimeReward);
				}
				DateTime endDate = DateTime.Now;
				// Elapsed time is floored to whole seconds. For example, 7.9 s counts as 7, so a
				// reward with delayReward 8 waits one more second.
				double num2 = Mathf.FloorToInt((float)(endDate - startDate).TotalSeconds);
				double num3 = (double)model.delayReward - num2;
				// A reward is paid once delayReward seconds have passed since lastTimeReward. If
				// the customer has never been rewarded (lastTimeReward is 0), the start is now, so
				// the first payout needs delayReward of 0 or less.
				if (!(num3 > 0.0))
				{
					float num4 = model.IdleProgress.calc.EvaluateRewardCustomer(Game.instance.GetPlayer()?.profile?.progress?.level ?? 1) * model.modify;
					model.totalReward += num4;
					resultReward += num4;
					// Rewards are timestamped at payout, so missed intervals are not paid twice or
					// caught up within one tick.
					lastTimeReward = DateTime.Now.ToUnixTimeSeconds();
				}
				// Movement only starts once lastTimeMove has been set to a nonzero value somewhere
				// else.
				if (lastTimeMove > 0)
				{
					DateTime startDate2 = DateTimeExtensions.FromUnixTimeSeconds(lastTimeMove);
					DateTime endDate2 = DateTime.Now;
					double num5 = Mathf.FloorToInt((float)(endDate2 - startDate2).TotalSeconds);
					// The move interval is walkSpeed times 10 seconds. For example, walkSpeed 0.5
					// moves the customer every 5 seconds, so a larger value walks slower.
					double num6 = (double)model.walkSpeed * 10.0 - num5;
					if (!(num6 > 0.0))
					{
						model.MoveCustomer(this);
						lastTimeMove = DateTime.Now.ToUnixTimeSeconds();
					}
				}
			}

			public float CollectReward()
			{
				// Returns what has accumulated and resets it, so each amount is collected only
				// once.
				float result = resultReward;
				resultReward = 0f;
				return result;
			}

			public void LaunchView(IdleModel model)
			{
				// If slotView is null the customer is unparented, and it is then placed at zero in
				// world space.
				customerView.transform.SetParent(slotView?.pointer);
				customerView.transform.localPosition = Vector3.zero;
				requestMove();
				customerView.animator.AnimWalk();
			}

			public void TickView(IdleModel model)
			{
				if (model.IdleProgress.calc.enableViewRewardMoneyFake)
				{
					timeViewMoneyReward += Time.deltaTime;
					// The fake money popup uses a frame-time timer, separate from the wall-clock
					// reward timer.
					if (timeViewMoneyReward >= model.IdleProgress.calc.delayRewardFake)
					{
						model.IdleProgress.moneyView.DOKill();
						model.IdleProgress.moneyView.rectTransform.anchoredPosition = new Vector2(UnityEngine.Random.Range(-300, 300), UnityEngine.Random.Range(-300, 300));
						model.IdleProgress.moneyView.transform.localScale = Vector3.one;
						model.IdleProgress.moneyView.gameObject.SetActive(true);
						model.IdleProgress.moneyView.rectTransform.DOAnchorPos(new Vector2(0f, 0f), 0.2f).OnComplete(delegate
						{
							customerView.transform.DOScale(1.2f, 0.3f).SetLoops(2, LoopType.Yoyo);
							model.IdleProgress.moneyView.transform.DOScale(0f, 0.4f);
							model.IdleProgress.moneyView.gameObject.SetActive(false);
							model.OnCollectReward();
						});
						timeViewMoneyReward = 0f;
					}
				}
			}

			public void StopView(IdleModel model)
			{
				UnityEngine.Object.Destroy(customerView.gameObject);
			}
		}

		[SerializeField]
		private List<GameObject> customerPrefabs;

		private PlayerPrefsData<List<CutomerModel>> cutomersData;

		private PlayerPrefsData<float> collectRewardMoney;

		private PlayerPrefsData<int> offlineRewardMoney;

		[SerializeField]
		private List<PathModel> paths;

		[SerializeField]
		private List<SlotModel> slots;

		public float walkSpeed;

		public float delayReward;

		public float baseReward;

		public float offlineMultiplier;

		public List<int> capReward;

		[SerializeField]
		private GameObject _upgradeEffectPrefab;

		public GameObject UpgradeEffectPrefab => _upgradeEffectPrefab;

		private List<CutomerModel> cutomers;

		private List<CustomerSlot> customerSlotsView;

		private float lastTimeSave;

		private bool isLaunch;

		public float totalReward;

		private ScreenRoom screenRoom;

		private WidgetWallet wallet;

		private Room room;

		private static bool isFirstOnSesion = true;

		private IdleProgress _idleProgress;

		public float modify;

		public IdleProgress IdleProgress => _idleProgress;

		public void Start()
		{
		}

		private IEnumerator CollectOfflineReward()
		{
			yield return null;
		}

		[Button]
		public void Bind(GameObject gameObject)
		{
		}

		public void ModifyUpdate()
		{
		}

		public void Launch()
		{
		}

		private void OnCollectReward()
		{
		}

		public void Stop()
		{
		}

		private void Update()
		{
		}

		[Button]
		public void AddCustomer(string customer)
		{
		}

		public void ReleaseCustomer()
		{
		}

		private void Tick()
		{
		}

		protected override void Setup()
		{
		}
	}
}
