using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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
					// The saved level counts from 0, the reward curve from level 1.
					model.totalReward += model.IdleProgress.calc.EvaluateRewardCustomer(PlayerData.Instance.level + 1) * model.modify;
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
				double secondsSinceReward = Mathf.FloorToInt((float)(endDate - startDate).TotalSeconds);
				double secondsToReward = model.delayReward - secondsSinceReward;
				// A reward is paid once delayReward seconds have passed since lastTimeReward. If
				// the customer has never been rewarded (lastTimeReward is 0), the start is now, so
				// the first payout needs delayReward of 0 or less.
				if (!(secondsToReward > 0.0))
				{
					float reward = model.IdleProgress.calc.EvaluateRewardCustomer(PlayerData.Instance.level + 1) * model.modify;
					model.totalReward += reward;
					resultReward += reward;
					// Rewards are timestamped at payout, so missed intervals are not paid twice or
					// caught up within one tick.
					lastTimeReward = DateTime.Now.ToUnixTimeSeconds();
				}
				// Movement only starts once lastTimeMove has been set to a nonzero value somewhere
				// else.
				if (lastTimeMove > 0)
				{
					DateTime moveStartDate = DateTimeExtensions.FromUnixTimeSeconds(lastTimeMove);
					DateTime moveEndDate = DateTime.Now;
					double secondsSinceMove = Mathf.FloorToInt((float)(moveEndDate - moveStartDate).TotalSeconds);
					// The move interval is walkSpeed times 10 seconds. For example, walkSpeed 0.5
					// moves the customer every 5 seconds, so a larger value walks slower.
					double secondsToMove = model.walkSpeed * 10.0 - secondsSinceMove;
					if (!(secondsToMove > 0.0))
					{
						model.MoveCustomer(this);
						lastTimeMove = DateTime.Now.ToUnixTimeSeconds();
					}
				}
			}

			public long LastTimeReward => lastTimeReward;

			/// <summary>
			/// The customer starts walking: it moves on once every walkSpeed times 10 seconds from now,
			/// and pays once every delayReward seconds.
			/// </summary>
			private void RequestMove()
			{
				lastTimeMove = DateTime.Now.ToUnixTimeSeconds();
				// A new customer's reward time starts with its walk.
				if (lastTimeReward == 0)
				{
					lastTimeReward = lastTimeMove;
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
				RequestMove();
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
			Bind(RoomShower.Instance.GetInstanceRoom().gameObject);
			Launch();
		}

		/// <summary>
		/// What the customers would have paid while the game was closed, at the offline rate and
		/// no more than the cap of the player's level, is offered in the room by the offline income
		/// widget.
		/// </summary>
		private IEnumerator CollectOfflineReward()
		{
			long now = DateTime.Now.ToUnixTimeSeconds();
			float seconds = cutomers.Where(x => x.LastTimeReward > 0).Sum(x => now - x.LastTimeReward);
			float reward = seconds / Mathf.Max(delayReward, 1f) * IdleProgress.calc.EvaluateRewardCustomer(PlayerData.Instance.level + 1) * modify * offlineMultiplier;
			offlineRewardMoney.Value = Mathf.Min(Mathf.FloorToInt(reward), capReward[Mathf.Clamp(PlayerData.Instance.level, 0, capReward.Count - 1)]);
			yield return null;
			if (offlineRewardMoney > 0)
			{
				UIScreens.Instance.GoToScreen(TypeScreen.ROOM_SCREEN);
				WidgetOfflineIncome widget = FindObjectOfType<WidgetOfflineIncome>(true);
				widget.UpdateMoneyCount(offlineRewardMoney);
				widget.Show(false);
			}
		}

		/// <summary>
		/// Binds the model to a room: its customer slots, found by name, and its items' multiplier.
		/// </summary>
		[Button]
		public void Bind(GameObject roomObject)
		{
			room = roomObject.GetComponent<Room>();
			customerSlotsView = roomObject.GetComponentsInChildren<CustomerSlot>(true).ToList();
			ModifyUpdate();
		}

		/// <summary>
		/// The rewards grow with the room's upgrades.
		/// </summary>
		public void ModifyUpdate()
		{
			modify = room.GetMultiplier();
		}

		public void Launch()
		{
			isLaunch = true;
			screenRoom = UIScreens.Instance.GetElement<ScreenRoom>();
			wallet = FindObjectOfType<WidgetWallet>(true);
			cutomers.ForEach(LaunchCustomer);
			Events.OnCoinsCollectButtonClick += OnCollectReward;
			if (isFirstOnSesion)
			{
				isFirstOnSesion = false;
				StartCoroutine(CollectOfflineReward());
			}
		}

		private void LaunchCustomer(CutomerModel cutomer)
		{
			cutomer.customerView = Instantiate(customerPrefabs.Find(x => x.name == cutomer.name)).GetComponent<Customer>();
			cutomer.slotView = customerSlotsView.Find(x => x.name == cutomer.slot);
			cutomer.LaunchView(this);
		}

		/// <summary>
		/// The whole money the customers paid goes to the wallet; the fraction waits for the next
		/// collect.
		/// </summary>
		private void OnCollectReward()
		{
			int money = Mathf.FloorToInt(totalReward);
			totalReward -= money;
			collectRewardMoney.Value = totalReward;
			PlayerData.Instance.money.Value += money;
			wallet?.MoneyPunch();
		}

		public void Stop()
		{
			isLaunch = false;
			Events.OnCoinsCollectButtonClick -= OnCollectReward;
			cutomers.Where(x => x.customerView != null).ToList().ForEach(x => x.StopView(this));
			cutomersData.Save();
		}

		/// <summary>
		/// The customers and the money not yet collected are saved once a second while the model
		/// runs.
		/// </summary>
		private void Update()
		{
			if (!isLaunch)
			{
				return;
			}
			Tick();
			cutomers.ForEach(x => x.TickView(this));
			if (Time.time - lastTimeSave >= 1f)
			{
				lastTimeSave = Time.time;
				cutomersData.Save();
				collectRewardMoney.Value = totalReward;
			}
		}

		/// <summary>
		/// The customer takes the first free slot and walks its path from the start.
		/// </summary>
		[Button]
		public void AddCustomer(string customer)
		{
			SlotModel slot = slots.Find(x => !x.IsNonEmpty);
			if (slot == null)
			{
				return;
			}
			slot.customer = customer;
			CutomerModel cutomer = new CutomerModel { name = customer, slot = slot.name, path = slot.path, directionOnPath = 1, lenghtPath = paths.Find(x => x.name == slot.path).lenght };
			cutomers.Add(cutomer);
			if (isLaunch)
			{
				LaunchCustomer(cutomer);
			}
		}

		/// <summary>
		/// Customers at the end of their path leave and free their slot.
		/// </summary>
		public void ReleaseCustomer()
		{
			foreach (CutomerModel cutomer in cutomers.Where(x => x.IsReleased).ToList())
			{
				slots.Find(x => x.name == cutomer.slot).customer = null;
				if (cutomer.customerView != null)
				{
					cutomer.StopView(this);
				}
				cutomers.Remove(cutomer);
			}
		}

		/// <summary>
		/// Every customer pays and walks, those at the end leave, and a new customer comes to each
		/// free slot.
		/// </summary>
		private void Tick()
		{
			cutomers.ToList().ForEach(x => x.Tick(this));
			ReleaseCustomer();
			while (slots.Any(x => !x.IsNonEmpty))
			{
				AddCustomer(customerPrefabs[UnityEngine.Random.Range(0, customerPrefabs.Count)].name);
			}
		}

		/// <summary>
		/// One step along the path, shown by the customer walking to it.
		/// </summary>
		private void MoveCustomer(CutomerModel cutomer)
		{
			cutomer.distanceOnPath = Mathf.Clamp(cutomer.distanceOnPath + cutomer.directionOnPath, 0f, cutomer.lenghtPath);
			if (cutomer.customerView != null)
			{
				cutomer.customerView.MoveOnPath(cutomer.slotView.Path, cutomer.directionOnPath, cutomer.distanceOnPath);
			}
		}

		/// <summary>
		/// The saved customers come back to their slots, with the money not yet collected.
		/// </summary>
		protected override void Setup()
		{
			cutomersData = new PlayerPrefsData<List<CutomerModel>>();
			cutomersData.Load(nameof(cutomersData), DataManager.json);
			collectRewardMoney = new PlayerPrefsData<float>();
			collectRewardMoney.Load(nameof(collectRewardMoney), DataManager.json);
			offlineRewardMoney = new PlayerPrefsData<int>();
			offlineRewardMoney.Load(nameof(offlineRewardMoney), DataManager.json);
			cutomers = cutomersData.Value;
			totalReward = collectRewardMoney;
			cutomers.ForEach(x => slots.Find(slot => slot.name == x.slot).customer = x.name);
			_idleProgress = FindObjectOfType<IdleProgress>();
		}
	}
}
