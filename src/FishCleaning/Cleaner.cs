/*
 * Runs a fish-cleaning scene. SetKnife and SetFish create a knife and a fish under this object,
 * and Launch arms the per-frame Update. Each frame, Update moves the knife toward the mouse point
 * on a plane through the center point. In CutMove mode, TickDismiss fades each fish scale by its
 * distance from the blade and hides it once that distance reaches zero. Complete sends this object
 * along the bezier way, then runs the stored complete action and Moved.Complete.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FishCleaning {
	public partial class Cleaner : MonoBehaviour {

		/// <summary>
		/// Static, so one value is shared by every Cleaner instance.
		/// </summary>
		public static float speed;
		public static float cutSpeed;
		public static float vibrationAmplitude;
		public static int vibrationFrequency;
		/// <summary>
		/// Z distance in front of the center point at which the knife and the cut effect are
		/// placed.
		/// </summary>
		public static float knifeOffset;

		[SerializeField] private float smoothXMoving;
		[SerializeField] private float smoothRotation;
		[SerializeField] private Vector3 rotationAmount;
		[SerializeField] private Vector3 bounds;
		[SerializeField] private Transform centerPointTransform;
		[SerializeField] private BezierWay bezierWay;
		[SerializeField] private float squamaFlyingSpeed;
		[SerializeField] private GameObject cutFX;
		/// <summary>
		/// SetFish clamps this to the fish's scale count, e.g. 50 with 30 scales becomes 30.
		/// </summary>
		[SerializeField] private int squamaCountToExit;


		private Transform squamaParent;
		private Transform knife, knifeMesh;
		private MeshRenderer bladeMeshRenderer;
		private List<MeshRenderer> squamaMeshRenderers;
		
		private Vector3 movingPoint;
		private float deltaMoveY;
		private Quaternion startRotation;
		private float startSpeed;
		private Vector3 startKnifePos;
		private Coroutine slowCutCoroutine;
		private Tweener knifeTweener;
		private System.Action completeAction;
		private bool isOver;
		private float progress;
		private int squamaCount;
		private int currentSquamaCount;
		private float currentCutSpeed;
		private float fishBottomYPosition;
		private float fishTopYPosition;
		private bool isSecondSide;
		public UpdateType updateType;
		public GameObject Fish;
		public Animator FishAnimator;
		public GameObject Kitchenknife;
		public Animator KitchenknifeAnimator;
		public Transform knifeParent;
		public Person.EmotionType emotion;
		public CompletionEvent Moved = new CompletionEvent();

		/// <summary>
		/// Per-scale state kept while cutting. Because this is a struct, changing a list element
		/// means copying it out and writing it back.
		/// </summary>
		public struct Squama {
			public GameObject gameObject;
			public Transform transform;
			public MeshRenderer meshRenderer;
			public Quaternion startRot;
			public float startDistance;
			public float startBladePositionY;
			public float distance;
		}
		
		private PhaseProgressBar _phaseProgressBar;
		public Fish CurrentFish { get; private set; }
		public Transform Knife => knife;
		private bool isLaunch;
		public enum UpdateType { Move, CutMove }
		private ParticleSystem particleSystemCut;
		private Vector3 startKnifeMeshLocalPos;
		private Vector3 deltaPos;
		private Vector3 prewPos;
		private Vector3 knifePosition;
		/// <summary>
		/// Scales queued by SetFish; TickDismiss moves them into squamaToDismiss on its first
		/// CutMove tick.
		/// </summary>
		private List<GameObject> preparedSquamaToDismiss = new List<GameObject>();
		private List<Squama> squamaToDismiss = new List<Squama>();

		public void SetupProgressBar(PhaseProgressBar progressBar) {
			_phaseProgressBar = progressBar;
		}
		/// <summary>
		/// Must run before Launch: Update and TickDismiss use knife, knifeMesh, bladeMeshRenderer
		/// and particleSystemCut without null checks. Find returns null for a missing child path,
		/// so GetComponent would then throw.
		/// </summary>
		public void SetKnife(GameObject knifePrefab) {
			knife = Instantiate(knifePrefab).transform;
			knifeMesh = knife.Find("Blade");
			bladeMeshRenderer = knife.Find("Blade/Squama_ 11").GetComponent<MeshRenderer>();
			particleSystemCut = Instantiate(cutFX, transform).GetComponent<ParticleSystem>();
		}

		/// <summary>
		/// The fish is parented here and placed at zero, then moved to the local position and
		/// rotation in its FishData.
		/// </summary>
		public void SetFish(GameObject fishPrefab) {
			CurrentFish = Instantiate(fishPrefab).GetComponent<Fish>();
			CurrentFish.transform.parent = transform;
			CurrentFish.transform.localPosition = Vector3.zero;
			squamaParent = CurrentFish.transform.Find("Squama");
			squamaCountToExit = squamaCountToExit > squamaParent.childCount ? squamaParent.childCount : squamaCountToExit;
			squamaMeshRenderers = new List<MeshRenderer>(squamaParent.childCount);
			
			foreach (Transform squama in squamaParent) {
				MeshRenderer mr = squama.GetComponent<MeshRenderer>();
				squamaMeshRenderers.Add(mr);
				// A zero-duration tween, so each scale's material gets _Dissolve = 1 at once.
				mr.material.DOFloat(1, "_Dissolve", 0);
			}
			
			// Queues every scale so TickDismiss can start tracking it.
			foreach (Transform squama in squamaParent) {
				AddPrepareToDismiss(squama.gameObject);
			}

			squamaCount = squamaParent.childCount;
			
			Fish.FishData fishData = CurrentFish.FishDataValue;
			CurrentFish.transform.localPosition = fishData.localPosition;
			CurrentFish.transform.localRotation = fishData.localRotation;
			CurrentFish.Setup(fishData.localStartPositionOffset, fishData.localEndPositionOffset);
			// The Y values of the start and end offsets become the fish's bottom and top bounds.
			fishBottomYPosition = fishData.localStartPositionOffset.y;
			fishTopYPosition = fishData.localEndPositionOffset.y;
		}

		/// <summary>
		/// Update does nothing until this runs. The action is invoked at the end of ToNextPhase.
		/// </summary>
		public void Launch(System.Action completeAction) {
			this.completeAction = completeAction;
			isLaunch = true;
		}

		/// <summary>
		/// The fish is clean: it flies off along the bezier way, then the complete action runs.
		/// </summary>
		public void Complete() {
			isOver = true;
			StartCoroutine(ToNextPhase());
		}

		/// <summary>
		/// Wraps the typed handler in an EventTrigger entry, casting the event data to
		/// PointerEventData.
		/// </summary>
		private void PointerEnterOrExitEvent(EventTrigger eventTrigger, EventTriggerType type, System.Action<PointerEventData> action) {
			EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
			entry.callback.AddListener(data => action((PointerEventData)data));
			eventTrigger.triggers.Add(entry);
		}

		/// <summary>
		/// Adds a new EventTrigger on each enable. OnDisable destroys it, so triggers don't pile up
		/// across enable cycles.
		/// </summary>
		private void OnEnable() {
			EventTrigger eventTrigger = gameObject.AddComponent<EventTrigger>();

			PointerEnterOrExitEvent(eventTrigger, EventTriggerType.BeginDrag, OnBeginDragEvent);
			PointerEnterOrExitEvent(eventTrigger, EventTriggerType.EndDrag, OnEndDragEvent);
			PointerEnterOrExitEvent(eventTrigger, EventTriggerType.Drag, OnDragEvent);
		}
		
		private void OnDisable() {
			EventTrigger eventTrigger = gameObject.GetComponent<EventTrigger>();
			eventTrigger.triggers.Clear();
			Destroy(eventTrigger);
		}

		private void Update() {
			if (!isLaunch) return;
			
			// If the mouse ray is parallel to the plane, Raycast fails and the knife isn't moved
			// this frame, but the cut effect and TickDismiss still run.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Plane plane = new Plane(Vector3.forward, centerPointTransform.position);
			
			if (plane.Raycast(ray, out float enter)) {
				Vector3 mouseOnPlanePoint = ray.GetPoint(enter);
				
				var position = knifeMesh.position;
				position = new Vector3(position.x, position.y, 
					centerPointTransform.position.z + Mathf.Lerp(knifeOffset, 0, 10 * Time.deltaTime));
				knifeMesh.position = position;
				
				position = new Vector3(mouseOnPlanePoint.x, centerPointTransform.position.y, 
					centerPointTransform.position.z + Mathf.Lerp(knifeOffset, 0, 10 * Time.deltaTime));
				movingPoint = position;

				// Frame-rate-scaled smoothing: with smoothXMoving 10 at 60 fps, the knife covers a
				// sixth of the remaining gap each frame. At a factor of 1 or more, Lerp clamps and
				// the knife snaps.
				knife.position = Vector3.Lerp(knife.position, position, smoothXMoving * Time.deltaTime);
				
				// The cut effect follows the blade in x, keeps its own y and uses the full
				// knifeOffset in z.
				particleSystemCut.transform.position = new Vector3(knifeMesh.position.x, particleSystemCut.transform.position.y, 
					centerPointTransform.position.z + knifeOffset);
			}

			deltaPos *= 0.99f;
			float dist = Vector3.Distance(knife.position, particleSystemCut.transform.position);
			// Only displacements between 0.00001 and 4 in length nudge the effect, divided by 180
			// times its distance from the knife.
			if (Mathf.Abs(deltaPos.magnitude) > 0.00001f) {
				if (Mathf.Abs(deltaPos.magnitude) < 4f ) {
					particleSystemCut.transform.position += deltaPos / (180 * dist);
				}
			}
			prewPos = particleSystemCut.transform.position;
			TickDismiss();
		}

		private void OnBeginDragEvent(PointerEventData pointerData) {
			// Each drag handler stores the pointer's horizontal delta in deltaMoveY.
			deltaMoveY = pointerData.delta.x;
		}

		private void OnEndDragEvent(PointerEventData pointerData) {
			deltaMoveY = pointerData.delta.x;
		}
		
		private void OnDragEvent(PointerEventData pointerData) {
			deltaMoveY = pointerData.delta.x;
		}

		private void AddPrepareToDismiss(GameObject squama) {
			preparedSquamaToDismiss.Add(squama);
		}

		/// <summary>
		/// Does nothing in Move mode. Otherwise it hides scales that reached the blade, activates
		/// queued scales, then updates every tracked scale's distance and dissolve value.
		/// </summary>
		private void TickDismiss() {
			if (updateType == UpdateType.Move) return;
			
			if (preparedSquamaToDismiss.Count != 0 || squamaToDismiss.Count != 0) {
				for (int i = 0; i < squamaToDismiss.Count; i++) {
					// This uses the distance from the previous tick. A distance can't be negative,
					// so this holds only when a scale sat exactly on the blade mesh position.
					if (squamaToDismiss[i].distance <= 0) {
						Dismiss(squamaToDismiss[i].gameObject);
						squamaToDismiss.RemoveAt(i);
						// Stepping back after RemoveAt keeps the next element from being skipped.
						i--;
					}
				}
				
				for (int i = 0; i < preparedSquamaToDismiss.Count; i++) {
					Squama squama = new Squama();
					squama.gameObject = preparedSquamaToDismiss[i];
					squama.transform = squama.gameObject.transform;
					squama.meshRenderer = squama.gameObject.GetComponent<MeshRenderer>();
					squama.startRot = squama.transform.rotation;
					// Records the distance at the moment the scale starts being tracked.
					squama.startDistance = Vector3.Distance(squama.transform.position, knifeMesh.position);
					squamaToDismiss.Add(squama);
					preparedSquamaToDismiss.RemoveAt(i);
					i--;
				}
				
				for (int i = 0; i < squamaToDismiss.Count; i++) {
					Squama squama = squamaToDismiss[i];
					squama.distance = Vector3.Distance(squama.transform.position, knifeMesh.position);
					// Writes the updated struct copy back into the list.
					squamaToDismiss[i] = squama;
					Vector3 startPos = squamaToDismiss[i].transform.position;
					float a = startPos.x - bladeMeshRenderer.transform.position.x;
					float h = a / 2;
					// The length equals |a| × √1.25. Example: a = 2 gives l ≈ 2.236, and a
					// distance of 1 gives 1/2.236 + 0.4 ≈ 0.85.
					float l = Mathf.Sqrt((a * a) + (h * h));
					// The 0.4 floor keeps the dissolve value at least 0.4, and the Min caps it at
					// 1.
					var value = Mathf.Min(1f, squamaToDismiss[i].distance / l + 0.4f);
					squamaToDismiss[i].meshRenderer.material.SetFloat("_Dissolve", value);
				}
			}
		}

		private IEnumerator PrepareToDismiss(GameObject squama) {
			yield return null;
		}

		/// <summary>
		/// Hides the scale and counts it as cleaned.
		/// </summary>
		private void Dismiss(GameObject squama) {
			squama.SetActive(false);
			currentSquamaCount++;
		}

		/// <summary>
		/// Saves the knife and blade local positions so SetNotCutMode can restore them.
		/// </summary>
		private void SetCutMode() {
			updateType = UpdateType.CutMove;
			startKnifePos = knife.localPosition;
			startKnifeMeshLocalPos = knifeMesh.localPosition;
		}
		private void SetNotCutMode() {
			updateType = UpdateType.Move;
			knife.localPosition = startKnifePos;
			knifeMesh.localPosition = startKnifeMeshLocalPos;
		}

		private void ChangeSide() {
			isSecondSide = !isSecondSide;
			StartCoroutine(ChangeSideCoroutine());
		}

		/// <summary>
		/// Points movingPoint at the mouse first, then turns the center point to 180 or 0 degrees.
		/// </summary>
		private IEnumerator ChangeSideCoroutine() {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Plane plane = new Plane(Vector3.forward, centerPointTransform.position);
			
			if (plane.Raycast(ray, out float enter)) {
				Vector3 mouseOnPlanePoint = ray.GetPoint(enter);
				movingPoint = new Vector3(mouseOnPlanePoint.x, centerPointTransform.position.y, centerPointTransform.position.z + knifeOffset);
			}

			centerPointTransform.DORotate(new Vector3(0, isSecondSide ? 180 : 0, 0), 0.4f);
			// Cut mode starts 0.3 s in, before the 0.4 s turn ends.
			yield return new WaitForSeconds(0.3f);
			SetCutMode();
		}


		/// <summary>
		/// pathTime grows by deltaTime/3, so the loop lasts about three seconds. The object lerps
		/// toward the curve point, so it trails the curve rather than sitting on it.
		/// </summary>
		private IEnumerator ToNextPhase() {
			float pathTime = 0;

			while (pathTime < 1f) {
				transform.position = Vector3.Lerp(transform.position, bezierWay.evaluate(pathTime),
					squamaFlyingSpeed * Time.deltaTime);
				pathTime += Time.deltaTime / 3;
				yield return null;
			}
			
			
			// The complete action, if set, runs before Moved.Complete.
			completeAction?.Invoke();
			Moved.Complete();
		}
	}
}
