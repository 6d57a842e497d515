/*
 * Runs the final serving step: it places finished noodles on the ordered plates, launches the
 * finish phase with the wok resolved in Prepare, and marks the phase complete. Clear clears the
 * trails of each food still in the wok.
 */
using Rubbing;
using UnityEngine;

public class WokSurvingFinishPhaseData : GamePhase
{
	public WokSurvingFinishPhase WokSurvingFinishPhase => _wokSurvingFinishPhase;

	public GameObject Wok => _survingDish;

	private GameObject _survingDish;

	private WokSurvingFinishPhase _wokSurvingFinishPhase;

	public override void Clear()
	{
		void KillTrails()
		{
			Wok tempWok;
			if (_survingDish != null) 
			{
				if (!_survingDish.TryGetComponent<Wok>(out tempWok))
				{
					tempWok = _survingDish.GetComponentInChildren<Wok>();
				}
				foreach (var food in tempWok.FoodsInWok)
				{
					if (food != null)
					{
						food.GetComponent<PoolObject>().trails.Clear();	
					}
				}
			}
		}
		KillTrails();
	}

	public override void Execute()
	{
		void SpawnFinishNoodles() 
		{
			// Maps the order's plate setting to how many noodles are spawned in total: 2 gives 2,
			// 1 gives 3, and any other value gives 1.
			int getOrderedPlatesCount()
			{
				switch (Order.Instance.Plates)
				{
					case 2: return 2;
					case 1: return 3;
					default: return 1;
				}
			}
			Wok tempWok;
			if (!_survingDish.TryGetComponent<Wok>(out tempWok))
			{
				tempWok = _survingDish.GetComponentInChildren<Wok>();
			}
			foreach (var food in tempWok.FoodsInWok)
			{
				if (food.GetComponent<Food>().IsDrinks) food.SetActive(true);
			}
			if (_survingDish != null)
			{
				var firstPlate = _survingDish.GetComponent<Survivor>().FirstPlateObject;
				var plateCount = getOrderedPlatesCount();
				int x = 0;
				int z = 0;
				int y = 0;
				for (int i = 0; i < 3; i++)
				{
					var phaseData = Survivors.Instance.OrderPhaseData;
					var plateBag = phaseData.OrderPhase.FoodsOfPlates[i];
					Game.Instance.AssetData.GetPlateColors(plateBag[0], out PlateColors plateColors);
					{
						for (int j = 0; j < plateBag.Length; j++)
						{
							GameObject foodInBag = plateBag[j];
							if (foodInBag.ToString().Contains("Noodle"))
							{
								GameObject plate;
								switch (i)
								{
									case 0: plate = firstPlate; break;
									case 1: plate = Survivors.Instance.OrderPhaseData.SecondPlateObject; break;
									case 2: plate = phaseData.ThirdPlateObject; break;
									default: plate = firstPlate; break;
								}
								// Noodles are laid on a grid parented to their plate, x stepping
								// along a row and z counting rows; with a total of 2, the first
								// lands at (-0.4, 0.12, -0.6) from the plate and the second at
								// (-0.4, 0.12, 0.2).
								GameObject noodle = Instantiate(foodInBag, plate.transform.position + new Vector3((z - 1) * .4f, 0.12f, (y - 1.5f + x++) * .4f), new Quaternion(0, 0, 0, 1), plate.transform);
								noodle.transform.localScale *= .85f;
								if (x == 3)
								{
									x = 0;
									z++;
								}
								Collider noddleCollider = noodle.GetComponent<Collider>();
								noddleCollider.enabled = false;
								// y counts noodles across all plates, so spawning ends as soon as
								// the total is placed, even partway through a plate.
								if (y++ == plateCount - 1) return;
							}
						}
					}
				}
			}
		}
		SpawnFinishNoodles();
		_wokSurvingFinishPhase.Launch(_survingDish);
		CompletePhase();
	}

	public override void Prepare(LevelData levelData)
	{
		base.Prepare(levelData);
		_wokSurvingFinishPhase = LevelManager.Instance.CurrentLevel.WokFinishSurvingPhase;
		_survingDish = TransactionService.Container.Resolve<Wok>().gameObject;
	}
}
