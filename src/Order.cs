/*
 * Tracks how much of a level's order has been prepared. RegisterOrder loads copies of the level's
 * good and bad ingredient lists and builds one IngredientProgress per good ingredient.
 * UpdateIngredient then adds each cut surface to the progress for its type, and
 * GetOrderCompleteResult reduces all progress to a whole percentage. The static Orders map and
 * Phase are shared across phases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Order : Singleton<Order>
{
	public List<LevelData.GoodIngredient> GoodIngredients
	{
		get
		{
			return _goodIngredients;
		}
	}

	public List<ComplexSurface.IngredientTypes> BadIngredients
	{
		get
		{
			return _badIngredients;
		}
	}

	/// <summary>
	/// The phase the order is being cooked in now.
	/// </summary>
	public static MonoBehaviour Phase { get; set; }

	/// <summary>
	/// The order of each phase type run in the level, by the phase's registration.
	/// </summary>
	public static Dictionary<OrderPhaseType, IOrder> Orders { get; } = new Dictionary<OrderPhaseType, IOrder>();

	/// <summary>
	/// The order's steps and its scrolled progress, on the order's canvas.
	/// </summary>
	public static Steppers Steppers => Instance._steppers;

	public static OrderScrollRect ScrollRect => Instance._scrollRect;

	public static void Register(IOrder order)
	{
		// Each phase type keeps a single entry, and a later registration replaces the earlier one.
		Orders[order.PhaseType] = order;
	}

	/// <summary>
	/// Lets the customer take the dish once the phase is done.
	/// </summary>
	public void EnableTakeButton()
	{
		_takeButton.SetActive(true);
	}

	public PersonsQueue PersonsQueue
	{
		get
		{
			return _personsQueue;
		}
	}

	public void RegisterOrder(LevelData levelContainer)
	{
		// Lists are copied so consumption below does not alter the level's own collections; the
		// shared GoodIngredient entries start whole again, as a level may be played again.
		_goodIngredients = levelContainer.GoodIngredients.ToList<LevelData.GoodIngredient>();
		_goodIngredients.ForEach(x => x.Length = x.MaxLength);
		_badIngredients = levelContainer.BadIngredients.ToList<ComplexSurface.IngredientTypes>();
		_personsQueue = levelContainer.Leaders;
		_ingredientsDisplay = levelContainer.IngredientsDisplay;
		_registeredSurfaces.Clear();
		// Progress entries are rebuilt from the fresh list, so each call starts every ingredient
		// at zero.
		RegisterProgreses();
	}

	public void UpdateIngredient(ComplexSurface ingredient)
	{
		int damageMultiplier = ingredient.DamageMultiplier;
		// A surface already in _registeredSurfaces is ignored, which keeps one surface from being
		// counted twice.
		if (_registeredSurfaces.Any((ComplexSurface x) => x.Equals(ingredient)))
		{
			return;
		}
		LevelData.GoodIngredient goodIngredient = _goodIngredients.Find((LevelData.GoodIngredient x) => x.Type == ingredient.IngredientType);
		// This is false both when the type is not a good ingredient and when its remaining length
		// is used up, and in both cases the bad-ingredient branch runs.
		if (goodIngredient?.Length > 0f)
		{
			float length = ingredient.GetData().length;
			// Progress is measured against the remaining length, not the original. With 10 left
			// and a piece of length 2, 20 is added, and with a multiplier of 1 the remaining
			// length becomes 8.
			UpdateIngredientByType(ingredient.IngredientType, length / goodIngredient.Length * 100f);
			goodIngredient.Length = Mathf.Max(0f, goodIngredient.Length - length * damageMultiplier);
			return;
		}
		// If the type is not in the bad list, Find returns the enum's default value. Only a type
		// that has a progress entry changes anything.
		ComplexSurface.IngredientTypes badIngredient = _badIngredients.Find((ComplexSurface.IngredientTypes x) => x == ingredient.IngredientType);
		UpdateIngredientByType(badIngredient, 100f);
	}

	private void UpdateIngredientByType(ComplexSurface.IngredientTypes ingredientType, float completeProgressLength)
	{
		Order.IngredientProgress ingredientProgress = _ingredientProgresses.Find((Order.IngredientProgress x) => x.Ingredient == ingredientType);
		if (ingredientProgress != null)
		{
			ingredientProgress.CompleteLength += completeProgressLength;
		}
	}

	private void RegisterSurface(ComplexSurface surface)
	{
		_registeredSurfaces.Add(surface);
	}

	public int GetOrderCompleteResult()
	{
		float maxLength = 0f;
		float completeLength = 0f;
		foreach (Order.IngredientProgress ingredientProgress in _ingredientProgresses)
		{
			maxLength += ingredientProgress.MaxLength;
			completeLength += ingredientProgress.CompleteLength;
		}
		// The result is truncated, not rounded. Entries with max 10 and 20 and completions of 5
		// and 20 give 25/30*100 = 83.3, which returns 83.
		return (int)(completeLength / maxLength * 100f);
	}

	private void RegisterProgreses()
	{
		// Only good ingredients get progress entries, sized by their MaxLength.
		_ingredientProgresses = (from x in _goodIngredients
			select new Order.IngredientProgress(x.Type, x.MaxLength)).ToList<Order.IngredientProgress>();
	}

	private List<LevelData.GoodIngredient> _goodIngredients;

	private List<ComplexSurface.IngredientTypes> _badIngredients;

	private List<ComplexSurface> _registeredSurfaces = new List<ComplexSurface>();

	private WidgetCollectIngredient _ingredientsDisplay;

	private PersonsQueue _personsQueue;

	[SerializeField]
	private GameObject _takeButton;

	[SerializeField]
	private Steppers _steppers;

	[SerializeField]
	private OrderScrollRect _scrollRect;

	[SerializeField]
	private int _plates = 1;

	public int Plates => _plates;

	[SerializeField]
	private List<Order.IngredientProgress> _ingredientProgresses;

	[Serializable]
	private class IngredientProgress
	{
		public IngredientProgress(ComplexSurface.IngredientTypes ingredientType, float maxLength)
		{
			_ingredientType = ingredientType;
			_maxLength = maxLength;
		}

		public ComplexSurface.IngredientTypes Ingredient
		{
			get
			{
				return _ingredientType;
			}
		}

		public float MaxLength
		{
			get
			{
				return _maxLength;
			}
		}

		public float CompleteLength
		{
			get
			{
				return _completeLength;
			}
			set
			{
				// Completion is capped at the max length rounded up. A max of 7.5 allows
				// completion to reach 8.
				_completeLength = Mathf.Min(value, Mathf.CeilToInt(_maxLength));
			}
		}

		public float CompletePercent
		{
			get
			{
				// A zero max reports 0% instead of dividing by zero.
				if (_maxLength != 0f)
				{
					return _completeLength / _maxLength * 100f;
				}
				return 0f;
			}
		}

		[SerializeField]
		private ComplexSurface.IngredientTypes _ingredientType;

		[SerializeField]
		private float _completeLength;

		[SerializeField]
		private float _maxLength;
	}
}
