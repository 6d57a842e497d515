using DG.Tweening;
using Rubbing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Food = Rubbing.Food;
using System.Collections;
using MoreMountains.NiceVibrations;

public class Grater : MonoBehaviour
{
	// Prewiev food transform
	public Transform FoodTransform
	{
		get { return foodTransform; }
	}

	// Setted food
	public Food CurrentFood
	{
		get { return food; }
	}

	[SerializeField]
	private Rubbing.Food.PieceType typeOfPieces;

	// Position of setted food
	[SerializeField]
	private Transform foodPos;

	// Cut plane
	[SerializeField]
	private Transform cutPlane;

	// Pointer around food
	[SerializeField]
	private Transform pointer;

	// Pivot of grater mesh
	[SerializeField]
	private Transform graterPivot;

	// Distance to dispose food pieces
	[SerializeField]
	private float distanceToGeneratePieces = 100;

	[SerializeField]
    private BoxCollider cutZoneR;

	[SerializeField]
	private LayerMask mask; // layer for dragging body

	// Vibration amplitude
	public static float vibrationAmplitude = 0.5f;

	// Vibration frequency
	public static int vibrationFrequency = 125;

	// Food tiltay max
	public static float tilt = 10;

	// Up speed
	[Header("Animation")]
	public static float UpSpeed = 0.05f;

	// Down speed
	public static float DownSpeed = 0.1f;

	// move smooth 
	public static float moveSmooth = 2f;

	// moveimg distance
	public static float movingDistance = 4;

	// cut speed
	public static float cutSpeed = 0.5f;

	// Setted food
	private Transform foodTransform;
	private Food food;

	// Saved decorator start scale
	private Vector3 startDecoratorScale;

	private bool hasFood; // We set a food

	#region tweeners
	// rotate when we clicking to plane
	private Tweener rotateTweener;
	private Tweener moveTweener;
	private Tweener scaleTweener;

	private Vector3 movingPoint;

    #endregion

    private Quaternion startFoodMeshLocalRot;
	private Quaternion startGraterPivotLocalRot;

	private float startDistance;
	private Vector3 prewPos;
	private float deltaPos;

	private float distanceCounter;

    /// <summary>
    /// Needs SetFood to have run first, since foodTransform and food are read here. It also stores
    /// the rotations that OnDisable restores.
    /// </summary>
    private void OnEnable()
    {
		startFoodMeshLocalRot = foodTransform.localRotation;
		startGraterPivotLocalRot = graterPivot.localRotation;
		pointer.position = food.InCutPos.position;
		// The negated local cut point puts the food's cut point on the grater origin.
		foodTransform.localPosition = -food.InCutPosLocal;
		startDistance = Vector3.Distance(food.transform.position, CutterController.Instance.CenterDistance.position);
		foodTransform.rotation = Quaternion.LookRotation(graterPivot.position - CutterController.Instance.CenterDistance.position, Vector3.up);
		cutPlane.rotation = Quaternion.LookRotation(CutterController.Instance.CenterHeight.position - food.InCutPos.position, Vector3.up);
	}

    private void OnDisable()
    { 
		foodTransform.localRotation = startFoodMeshLocalRot;
		graterPivot.localRotation = startGraterPivotLocalRot;
	}

    // Set food

    public void SetFood(Transform food)
    {
		foodTransform = food;
		this.food = food != null ? food.GetComponent<Food>() : null;
		food.SetParent(foodPos, false);
		StartCoroutine(SetFoodCoroutine());
	}

	/// <summary>
	/// Waits 0.3 s before placing the food so the new food can settle. It then kills any running
	/// move tween so it cannot drag the food off its cut position.
	/// </summary>
	IEnumerator SetFoodCoroutine()
	{
		yield return new WaitForSeconds(0.3f);
		pointer.position = food.GetComponent<Food>().InCutPos.position;

		foodTransform.localPosition = -food.GetComponent<Food>().InCutPosLocal;
		startDistance = Vector3.Distance(foodTransform.position, CutterController.Instance.CenterDistance.position);

		if (moveTweener != null)
		{
			moveTweener.Kill();
			moveTweener = null;
		}
		food.OnGet();
	}

	// Update. Animating food on the plane
	// and animating grater
	private void Update()
	{

		var distanceInZ = CutterController.Instance.CenterHeight.position.z 
			- food.InCutPos.position.z;

		// animating grater
		if (distanceInZ >= 0.1f)
		{
			MovePoint(CutterController.Instance.DragAndRotator);
		}

		// Exact vector equality: the mesh is only generated when the food sits exactly at twice
		// its local cut offset with z at zero, and only while DOPath is still null.
		bool isSliced = foodTransform.localPosition == new Vector3(food.InCutPosLocal.x * 2, food.InCutPosLocal.y * 2, 0);

		if (isSliced)
        {
			if(food.Cutted.DOPath == null)
				food.Cutted.GenerateMesh(true);
        }

		var distanceToCut = Vector3.Distance(foodTransform.position, food.InCutPos.position);
		// If food is in cut plane, move it along the cut zone and remove its rotation
		if (distanceToCut <= 1.2f)
		{
            var cutterPosition = cutZoneR.ClosestPoint(CutterController.Instance.DragTarget.position);
            foodTransform.position = new Vector3(cutterPosition.x, food.InCutPos.position.y,cutterPosition.z);

			foodTransform.localRotation = Quaternion.Lerp(foodTransform.localRotation, Quaternion.Euler(0,0,0), Time.deltaTime * 150);
		}

		// Adds up the x-offset from the cut point each frame. Once the total passes
		// distanceToGeneratePieces (default 100), it emits one batch of pieces with a light haptic
		// and resets. For example, 5 units a frame gives a batch about every 20 frames.
		distanceCounter -= Vector3.Distance(foodTransform.position, new Vector3(food.InCutPos.position.x, foodTransform.position.y, foodTransform.position.z));

		if ((Mathf.Abs(distanceCounter) > distanceToGeneratePieces) && foodTransform != null)
		{
			distanceCounter = 0;
			food.Cutted.GeneratePieces(typeOfPieces);
			MMVibrationManager.Haptic(HapticTypes.LightImpact);
		}

		prewPos = graterPivot.localPosition;

		pointer.rotation = cutPlane.rotation;
	}

	// Check the moving point to think if the food on the point
	private void MovePoint(PointerEventData pointerEventData)
	{
		// Raycast from this camera
		var camera = pointerEventData.pressEventCamera;
		// Cast ray to mask
		Ray ray = camera.ScreenPointToRay(pointerEventData.position);

		// If hit
		if (Physics.Raycast(ray, out RaycastHit hit, 100f, mask))
		{
			// Assign moving point
			movingPoint = hit.point;
		}
	}

	// Return food that setted
	public Transform ReturnFood()
	{
		foodTransform.parent = null;
		// Reward foods come back without particles or haptics.
		if(!foodTransform.GetComponent<RubbingReward>())
		{
			food.GenerateParticles();
			MMVibrationManager.Haptic(HapticTypes.SoftImpact);
		}

		// Read before food is cleared, so the caller still gets the transform.
		var returned = food.transform;
		food = null;
		foodTransform = null;
		return returned;
	}

	private void StopAllAnimations()
    {
		if (moveTweener != null)
			moveTweener = null;
		if (rotateTweener != null)
			rotateTweener = null;
		if (scaleTweener != null)
			scaleTweener = null;

	}
}
