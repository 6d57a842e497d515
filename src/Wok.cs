using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Rubbing;
using UnityEngine;

/// <summary>
/// Dish used by the serving phases; holds the foods gathered into it and hands them to its
/// WokTransformer.
/// </summary>
public class Wok : MonoBehaviour, ISurvDish
{
	public WokSurvingStartPhase WokSurvingStartPhase => _wokSurvingStartPhase;
	public WokSurvingPhase WokSurvingPhase => _wokSurvingPhase;
	public WokSurvingFinishPhase WokSurvingFinishPhase => _wokSurvingFinishPhase;
	public WokTransformer WokTransformer => _wokTransformer;
	public Transform CollectBagPosition => _wokTransformer.collectBagPosition;

	public List<GameObject> FoodsInWok => _foodsInWok;

	public Vector3 DishPosition
	{
		get => transform.position;
		set => transform.position = value;
	}

	public Transform StartSurvPosition => _wokTransformer.transform;

	public Transform Transform => transform;

	public GameObject DishObject => gameObject;

	public GameObject WokMesh => boundingBoxMR.gameObject;

	public GameObject WokCapMesh => _wokCapMesh;

	public DishPhaseData PhaseData { get; } = new DishPhaseData();

	public ColorType ColorType => _colorType;

	[SerializeField]
	private ColorType _colorType;

	[SerializeField]
	private GameObject _wokCapMesh;

	[SerializeField]
	private List<GameObject> _foodsInWok;
	private WokTransformer _wokTransformer;

	private Animator _animator;

	private WokSurvingStartPhase _wokSurvingStartPhase;
	private WokSurvingPhase _wokSurvingPhase;
	private WokSurvingFinishPhase _wokSurvingFinishPhase;

	[SerializeField]
	private MeshRenderer boundingBoxMR;

	public Bounds GetBounds()
	{
		return boundingBoxMR.bounds;
	}

	/// <summary>
	/// The wok is closed by the table's transformer; closing it completes the wok.
	/// </summary>
	private void OnEnable()
	{
		_animator = GetComponent<Animator>();
		_wokTransformer = TransactionService.Container.Resolve<WokTransformer>();
		_wokTransformer.OnWokTransformed += OnWokComplete;
	}

	private void OnDisable()
	{
		_wokTransformer.OnWokTransformed -= OnWokComplete;
	}

	/// <summary>
	/// The wok drops onto the table: its animator plays one frame, then the camera waits.
	/// </summary>
	public void LaunchOnStartPhase(WokSurvingStartPhase wokPhase)
	{
		_wokSurvingStartPhase = wokPhase;
		StartCoroutine(DisablingAnimator());
	}

	/// <summary>
	/// The foods drop to the wok's bottom; a complete fall puts them there at once.
	/// </summary>
	public void AnimateFalling(bool isCompelteFall = false)
	{
		Debug.Log($"AnimateFalling: {_foodsInWok.Count}");
		foreach (GameObject food in _foodsInWok)
		{
			if (isCompelteFall)
				food.transform.localPosition = new Vector3(food.transform.localPosition.x, 0f, food.transform.localPosition.z);
			else
				food.transform.DOLocalMoveY(0f, 0.5f);
		}
	}

	/// <summary>
	/// Turns the animator off one frame after start, so it can run for a single frame first.
	/// </summary>
	private IEnumerator DisablingAnimator()
	{
		yield return null;
		_animator.enabled = false;

		if(gameObject.activeInHierarchy)
			yield return (new WaitForSeconds(Game.WaitAtStartCamMovingWok));
	}

	/// <summary>
	/// The foods in the wok are handed to the transformer to be served.
	/// </summary>
	public void LaunchOnSurving(WokSurvingPhase wokPhase)
	{
		_wokSurvingPhase = wokPhase;
		InitializeWokTransformer();
	}

	/// <summary>
	/// Reparents the food under this wok while keeping its world position, rotation and scale, then
	/// rebuilds the transformer with the full list.
	/// </summary>
	public void AddFoodToDish(GameObject food)
	{
		StartCoroutine(AddingFood());
		IEnumerator AddingFood()
		{
			Vector3 globalScale = food.transform.GlobalScale();
			Vector3 position, eulerAngles;
			Transform foodParent;

			position = food.transform.position;
			eulerAngles = food.transform.eulerAngles;
			foodParent = food.transform.parent;

			// The food is deactivated while it is reparented and reactivated once its pose and
			// kitchen are restored.
			food.SetActive(false);

			// SetParent with true keeps the world pose, and position and rotation are reapplied
			// from the saved values afterwards.
			food.transform.SetParent(transform, true);
			food.transform.position = position;
			food.transform.eulerAngles = eulerAngles;

			// Records the kitchen the food came from; objects without a Food component skip this.
			food.GetComponent<Food>()?.SetParentKitchen(foodParent);

			food.SetActive(true);

			// World scale is restored after reparenting because the wok's own scale would
			// otherwise change the food's size.
			food.transform.GlobalScale(globalScale);

			_foodsInWok.Add(food);
			// Called on every addition, so the transformer always sees the whole list, including
			// duplicates.
			InitializeWokTransformer();
			yield return null;
		}
	}

	private void InitializeWokTransformer()
	{
		_wokTransformer.Initialize(_foodsInWok);
	}

	/// <summary>
	/// The wok is made at the position, a part of the parent.
	/// </summary>
	public void Create(Vector3 position, GameObject parent)
	{
		SetAsCildOf(parent.transform);
		transform.position = position;
	}

	private void SetAsCildOf(Transform newParent)
	{
		transform.SetParent(newParent, true);
	}

	private void OnWokComplete()
	{
		AnimateFalling(true);
	}
}
