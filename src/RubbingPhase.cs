using DG.Tweening;
using Intro;
using Inventory;
using Rubbing;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using MoreMountains.NiceVibrations;
using Food = Rubbing.Food;

public class RubbingPhase : MonoBehaviour
{
	public Inventory.Item MechanicItem => 
		mechanicItem;

	[SerializeField] Inventory.Item mechanicItem;
	[SerializeField] GameObject foodBoxPrefab;
	[SerializeField] Inventory.Grater graterPrefab;
	private Grater grater;
	[SerializeField] private Sprite tutorialSprite;
	[SerializeField] private Camera _targetCamera;

	private FoodBox foodBox;
	private Action OnCompleteAction;

	public int CountDropParticles { get; private set; }

	private Rubbing.Food currentFood;

	void OnEnable()
	{
		var phase = Order.Phase?.GetComponent<RubbingPhase>();

		if(phase != null)
			Order.Phase.gameObject.SetActive(false);

		Order.Phase = this;

		CountDropParticles = 0;

		CreateFoodBox();
		CybedexTutorial.Instance.ShowAction = null;

		if (Tutorial.SelectOrderPhaseType ==
#if UNITY_EDITOR
			Tutorial.TutorialType.Rubbing)
			ApplicationManager.Instance.AppState = ApplicationState.Pause;
#else
			Tutorial.TutorialType.Rubbing && AGameState.CurrentMode == GameMode.Pause)
			return;
#endif
	}

	void OnDisable()
	{
	}

	public void SetFood(List<DrapedFood> drapedFood, DrapedFood rewardDrapedFood)
	{
		// Wiew pieces
		if (Order.Steppers.MaxSteps != null)
		{
			Order.Steppers.Launch(Order.Steppers.MaxSteps);
		}

		foodBox.SetFood(drapedFood);
		foodBox.SetRewardFood(rewardDrapedFood);
		CreateGrater();
	}

	// Return random food
	private List<DrapedFood> GetRandomCommonFood()
	{
		if (mechanicItem.DrapedFoods.Count == 0)
			return null;

		List<DrapedFood> randomFoodInventory = new List<DrapedFood>();
		List<DrapedFood> availableFood = new List<DrapedFood>();
		availableFood.AddRange(mechanicItem.DrapedFoods);
		var foodCount = Mathf.Min(8, mechanicItem.DrapedFoods.Count);


		var randomRewardFood = GetRandomRewardFood();

		if(availableFood.Contains(randomRewardFood))
		{
			try
			{
				availableFood.RemoveAt(availableFood.IndexOf(randomRewardFood));
			}
			catch
			{

			}
		}

		for (int i = 0; i < foodCount && availableFood.Count > 0; i++)
		{
			var random = UnityEngine.Random.Range(0, availableFood.Count);
			var randomDrapedFood = availableFood[random];
			randomFoodInventory.Add(randomDrapedFood);
            availableFood.RemoveAt(random);
		}

		return randomFoodInventory;
	}

	// Return random food
	private DrapedFood GetRandomRewardFood()
	{
		if (mechanicItem.RewardFood == null)
			return null;

		var food = mechanicItem.RewardFood;
		var random = Random.Range(0, food.DrapedFoods.Count);
		var drapedFood = food.DrapedFoods[random];
		if(food.DrapedFoods.Count >1 && PlayerData.Instance.countOfWatchedRewards != 0)
			food.DrapedFoods.RemoveAt(random);

		return drapedFood;
	}

	// Create empty FoodBox Prefab
	private void CreateFoodBox()
	{
		var go = GameObject.Find("=== Boxes===").transform.GetChild(0).gameObject;
		foodBox = go.GetComponent<FoodBox>();
		foodBox.graterPrefab = graterPrefab;
		go.SetActive(true);
	}

	// Create grater and enable it

	private void CreateGrater()
	{
		var go = GameObject.Find("=== Graters ===").GetComponentInChildren<Grater>(true).gameObject;
		grater = go.GetComponent<Grater>();
		foodBox.TryGetFood(foodBox.GetComponentInChildren<Food>().transform, food => { grater.SetFood(food); currentFood = grater.CurrentFood; });
		go.SetActive(true);
    }

	public void SetGrater(Inventory.Grater graterPrefab)
	{
		this.graterPrefab = graterPrefab;
	}

	public void Launch(Action OnCompleteAction)
	{
		this.OnCompleteAction = OnCompleteAction;
		CutterController.OnDown += this.OnClick;
	}

	// On click to dragging body
	public void OnClick(bool down)
	{
		if (!down)
			return;

		MMVibrationManager.Haptic(HapticTypes.LightImpact);
		MMVibrationManager.Haptic(HapticTypes.MediumImpact);
		MMVibrationManager.Haptic(HapticTypes.HeavyImpact);
	}

	// Update. Update camera position
	void Update()
	{
		// Update camera
		UpdateCameraPosition();
		CollectDropParticles();
		
	}

	void CollectDropParticles()
    {
		if (currentFood == null)
			return;

		if (currentFood.IsCutted == false)
			return;

		if (currentFood.Cutted.PiecesContainer.childCount == 0)
			OnComplete();

		var piecesLeft = 0;

		for(int i = 0; i < currentFood.Cutted.PiecesContainer.childCount; i++)
        {
			var container = currentFood.Cutted.PiecesContainer.GetChild(i);

			if (container.childCount == 0)
				continue;

			piecesLeft += container.childCount;
        }

		CountDropParticles = currentFood.PieceCount - piecesLeft;
	}

	// Update camera position
	private void UpdateCameraPosition()
	{
		var currentPosition = _targetCamera.transform.position;
		var currentRotation = _targetCamera.transform.rotation;

		var foodCameraPosition = grater.CurrentFood.Camera.position;
		var foodCameraRotation = grater.CurrentFood.Camera.rotation;

		_targetCamera.transform.SetPositionAndRotation(
			Vector3.Lerp(currentPosition, foodCameraPosition, 0.2f),
			Quaternion.Lerp(currentRotation, foodCameraRotation, 0.2f));
	}

	private void OnComplete()
	{
		enabled = false;
		StopAllCoroutines();
		StartCoroutine(CompleteCoroutine());

	}

	private IEnumerator CompleteCoroutine()
	{
		yield return new WaitForSeconds(2f);
		var sizeProgress = Order.ScrollRect.SizeProgress;
		CutterController.OnDown -= OnClick;
		Order.Steppers.MaxSteps = Order.Steppers.Value;
		var intro = Intro.Intro.Instance;
		intro.StopAllCoroutines();
		for (int i = 0; i < grater.transform.childCount; i++)
			grater.transform.GetChild(i).DOPause();
		intro.StartCoroutine(intro.Sequence(sizeProgress, OnCompleteAction));
	}
}
