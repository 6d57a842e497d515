using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Rubbing
{
	/// <summary>
	/// Food being grated: a model moved toward a cut plane, spawning pieces and haptics.
	/// </summary>
	public class Food : MonoBehaviour
	{
		[SerializeField]
		private Person.EmotionType customEmotion;

		[SerializeField]
		private DishMainEffect _dishMainEffect;

		private Renderer renderer;

		[SerializeField]
		private Transform model;

		[SerializeField]
		private Transform cutPlane;

		/// <summary>
		/// Serialized tuning value, 0.7 unless overridden per prefab in the Inspector.
		/// </summary>
		[SerializeField]
		private float force = 0.7f;

		/// <summary>
		/// Each entry groups piece prefabs under one PieceType.
		/// </summary>
		[SerializeField]
		private List<Piece> foodPieces;

		[SerializeField]
		private GameObject particles;

		[SerializeField]
		private Color particlesColor;

		/// <summary>
		/// Haptic played for this food; defaults to the light Selection type.
		/// </summary>
		[SerializeField]
		private MoreMountains.NiceVibrations.HapticTypes _hapticType = MoreMountains.NiceVibrations.HapticTypes.Selection;

		private bool isRubbed;

		private float startDistance;

		private float currentDistance;

		private Vector3 currentModelLocalPosition;

		public Person.EmotionType CustomEmotion => customEmotion;

		public DishMainEffect DishMainEffe => _dishMainEffect;

		public Renderer FoodRenderer => renderer;

		/// <summary>
		/// Serialized default of 0.045, in the same units as the model's local offsets.
		/// </summary>
		[SerializeField]
		private float cutLength = 0.045f;

		[SerializeField]
		private float cutSpeedMultiplier = 1f;

		public float CutSpeedMultiplier => cutSpeedMultiplier;

		public Vector3 rotationOnBox;

		public Vector3 foodBoxOffset;

		private Vector3 forwardDiraction;

		/// <summary>
		/// Kept DOTween handles, so running rotation and move tweens can be reached later.
		/// </summary>
		private DG.Tweening.Tweener rotTweener;

		private DG.Tweening.Tweener moveTweener;

		private Quaternion startRotation;

		private Vector3 startLocalModelOffset;

		public bool IsRubbed => isRubbed;

		[SerializeField]
		private bool isDrinks;

		/// <summary>
		/// A drink is served standing, not grated.
		/// </summary>
		public bool IsDrinks => isDrinks;

		/// <summary>
		/// The kitchen the food was taken from.
		/// </summary>
		public Transform ParentKitchen { get; private set; }

		public void SetParentKitchen(Transform parentKitchen)
		{
			ParentKitchen = parentKitchen;
		}

		public MoreMountains.NiceVibrations.HapticTypes HapticType => _hapticType;

		/// <summary>
		/// Settable count, starting at 25, that callers may change at runtime.
		/// </summary>
		public int CountDropParticles { get; set; } = 25;
		
		[SerializeField]
		private Transform cameraPoint;

		private Transform piecesContainer;

		private bool isOnGrater;

		private Vector3 lastPosition;

		private float piecesDistance;

		/// <summary>
		/// The point of the food that meets the grater, in the world and in the food's own frame.
		/// </summary>
		public Transform InCutPos => cutPlane;

		public Vector3 InCutPosLocal => cutPlane.localPosition;

		/// <summary>
		/// Where the camera looks at the food from.
		/// </summary>
		public Transform Camera => cameraPoint;

		/// <summary>
		/// The food as it is cut: its pieces and its cut are its own.
		/// </summary>
		public Food Cutted => this;

		/// <summary>
		/// Holds a container per batch of pieces; a container goes once its pieces have dropped.
		/// </summary>
		public Transform PiecesContainer => piecesContainer;

		public bool IsCutted => isRubbed;

		/// <summary>
		/// The pieces grated off so far.
		/// </summary>
		public int PieceCount { get; private set; }

		public Tween DOPath { get; private set; }

		private void Awake() {
			renderer = model.GetComponentInChildren<Renderer>();
			startRotation = transform.localRotation;
			startLocalModelOffset = currentModelLocalPosition = model.localPosition;
			// The model wears away toward the cut plane.
			forwardDiraction = (cutPlane.localPosition - model.localPosition).normalized;
			piecesContainer = new GameObject(name + " Pieces").transform;
		}
		
		/// <summary>
		/// While on the grater, the way the food is rubbed along wears it down.
		/// </summary>
		private void Update() {
			if (isOnGrater)
				MoveModelToPlane(Vector3.Distance(lastPosition, transform.position) * force * cutSpeedMultiplier);
			lastPosition = transform.position;
		}
		
		/// <summary>
		/// A batch of pieces of the given type falls from the cut, if the food was worn since the last
		/// batch; each piece drops away within a second.
		/// </summary>
		public void GeneratePieces(PieceType pieceType) {
			if (currentDistance <= piecesDistance)
				return;
			piecesDistance = currentDistance;
			var container = new GameObject("Batch").transform;
			container.SetParent(piecesContainer, false);
			foreach (GameObject prefab in foodPieces.Find(x => x.type == pieceType).prefabs)
				Destroy(Instantiate(prefab, cutPlane.position, Quaternion.identity, container), UnityEngine.Random.Range(0.3f, 0.9f));
			PieceCount += container.childCount;
			Destroy(container.gameObject, 1f);
			MoreMountains.NiceVibrations.MMVibrationManager.Haptic(_hapticType);
		}
		
		/// <summary>
		/// Wears the model the given distance toward the cut plane; worn by cutLength, it is rubbed.
		/// </summary>
		public void MoveModelToPlane(float distance) {
			currentDistance = Mathf.Min(currentDistance + distance, cutLength);
			currentModelLocalPosition = startLocalModelOffset + forwardDiraction * currentDistance;
			model.localPosition = currentModelLocalPosition;
			isRubbed = currentDistance >= cutLength;
		}
		
		public void OnReturn() {
			isOnGrater = false;
			SetBoxTransform();
		}
		
		public void OnGet() {
			isOnGrater = true;
			lastPosition = transform.position;
			SetGraterTransform();
		}
		
		/// <summary>
		/// The food as a decorator shows: its model.
		/// </summary>
		public GameObject GetDecorator() => model.gameObject;

		/// <summary>
		/// The cut shows: the model slides onto the cut plane, at once or animated.
		/// </summary>
		public void GenerateMesh(bool animate) {
			DOPath = model.DOMove(cutPlane.position, animate ? 0.3f : 0f);
		}
		
		/// <summary>
		/// The food's particles, in its colour, burst where the model is.
		/// </summary>
		public void GenerateParticles() {
			var effect = Instantiate(particles, model.position, Quaternion.identity).GetComponent<ParticleSystem>();
			var main = effect.main;
			main.startColor = particlesColor;
			Destroy(effect.gameObject, 2f);
		}
		
		private void OnDrawGizmos() {
		}
		
		public void SetBoxTransform() {
			transform.localPosition = foodBoxOffset;
			transform.localRotation = Quaternion.Euler(rotationOnBox);
		}
		
		public void SetGraterTransform() {
			transform.localRotation = startRotation;
		}
		
		[Serializable]
		public class Piece
		{
			public GameObject[] prefabs;

			public PieceType type;
		}
		
		/// <summary>
		/// Part and Slice select which entry of foodPieces applies.
		/// </summary>
		public enum PieceType
		{
			Part,
			Slice
		}
	}
}
