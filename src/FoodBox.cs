/*
 * Holds the food pieces offered for rubbing and one reward piece that a rewarded video unlocks.
 * SetFood places each common food's decorator under its matching slot. TryGetFood passes a picked
 * piece to the callback when it is one of those pieces. Otherwise it shows the ad once; if
 * rewarded, the reward food joins its inventory item, which is then saved. The box is hidden after
 * the ad either way.
 */
using Inventory;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class FoodBox : MonoBehaviour
{
	[SerializeField]
	private Transform[] foodPositions;

	[SerializeField]
	private Transform rewardFoodPosition;

	[SerializeField]
	private Animator rewardFoodAnimator;

	[SerializeField]
	private Vector3 foodOffset;

	[SerializeField]
	private Transform starsVFX;

	private List<UnityEngine.Transform> food;

	private Transform rewardFood;

	private DrapedFood inventoryRewardFood;

	private Tweener rewardFoodTweener;

	private bool isRewardWatched;

	public Inventory.Grater graterPrefab;

	public void SetFood(List<DrapedFood> commonFood)
	{
		// Only the first call places pieces. Slot i gets food i, so commonFood may not be longer
		// than foodPositions.
		if (food != null)
			return;

		food = new List<Transform>();
		for (int i = 0; i < commonFood.Count; i++)
		{
			food.Add(Instantiate(commonFood[i].DecoratorPrefab, foodPositions[i]));
		}
	}

	public void SetRewardFood(DrapedFood food)
	{
		inventoryRewardFood = food;
		rewardFood = Instantiate(food.DecoratorPrefab);
	}

	public void ReturnFood(Transform returnedFood)
	{
		// Loops so that every duplicate entry of the piece is removed.
		while(food.Contains(returnedFood))
		{
			food.RemoveAt(food.IndexOf(returnedFood));
		}
	}

	public void TryGetFood(Transform pickedFood, Action<Transform> AfterGettingAction)
	{
		// The flag is set when the ad starts, so every later pick gets null.
		if (isRewardWatched)
		{
			AfterGettingAction(null);
			return;
		}

		if (food.Contains(pickedFood))
		{
			AfterGettingAction(pickedFood);
		}
		else
		{
			isRewardWatched = true;
			AdsController.Instance.ShowRewardVideo("reward food", "", rewarded =>
			{
				if(rewarded)
					AddRewardFoodToInventory(rewardFood);

				gameObject.SetActive(false);
			});
		}
	}

	private void StopAnimateRewardFood()
	{
		rewardFoodAnimator.transform.localScale = Vector3.zero;
		rewardFoodAnimator.enabled = false;
    }

	private void AddRewardFoodToInventory(Transform rFood)
	{
		InventoryController controller = InventoryController.Instance;
		var item = controller.Container.Items.Find(x => x.Food == inventoryRewardFood.Food);

		// The reward is appended to the inventory item whose Food matches it.
		item.DrapedFoods.Add(inventoryRewardFood);

		foreach (var button in controller.ItemButtons)
		{
			if (button.Key == item)
			{
				button.Key.Food = item.Food;
				button.Key.DrapedFoods = item.DrapedFoods;
				button.Key.Object.drapedObject = item.DrapedFoods[0].Food.GetDecorator();
				button.Key.Buyed = true;
			}
		}

		controller.Container.SaveToFile();
	}
}
