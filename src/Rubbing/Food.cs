using System;
using System.Collections.Generic;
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
		
		private void Awake() {
		}
		
		private void Update() {
		}
		
		public void GeneratePieces(PieceType pieceType) {
		}
		
		public void MoveModelToPlane(float distance) {
		}
		
		public void OnReturn() {
		}
		
		public void OnGet() {
		}
		
		private void OnDrawGizmos() {
		}
		
		public void SetBoxTransform() {
		}
		
		public void SetGraterTransform() {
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
