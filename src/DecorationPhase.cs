/*
 * Runs the decoration step. It fills a box with up to six randomly drawn decorators plus a reward
 * one. Once the box grants the first default decorator, the phase hands it to the mover and wires
 * the mover's take, fall and return events to the box and to that decorator. Clicks reach the
 * mover only while the mechanic is in its testing state. The first return starts a camera pan to
 * the right edge, after which the listeners are unbound and the callback given to Launch runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DecorationPhase : MonoBehaviour
{
	#region Fields

	[SerializeField] private Inventory.Item mechanicItem;
	[SerializeField] private GameObject decorationsBoxPrefab;
	[SerializeField] private DecoratorMover decoratorMover;
	[SerializeField] private Sprite tutorialSprite;
	[SerializeField, Header("(n < 6)")] private List<Inventory.Decorator> defaultDecorators;
	[SerializeField] private Inventory.Decorator defaultRewardDecorator;
	[SerializeField] private Camera _targetCamera;

	private DecorationsBox decorationsBox;
	/// <summary>
	/// Set by Launch and called once, at the end of OnComplete.
	/// </summary>
	private Action OnCompleteAction;
	/// <summary>
	/// The decorator granted in Launch. Its methods are bound in SetDecoratorMover and unbound in
	/// OnComplete, and the removals match only while this stays the same object.
	/// </summary>
	private Decorator currentDecorator;

	#endregion

	#region Properties

	public Inventory.Item MechanicItem { get => mechanicItem; }
	public int CountDropParticles { get; private set; }

	#endregion

	#region MonoBehaviour callbacks

	private void OnEnable()
	{
		OnClickListener.OnClickEvent.AddListener(OnClick);
	}

	private void OnDisable()
	{
		// Unsubscribing on disable keeps the shared click event from calling into a disabled or
		// destroyed phase.
		OnClickListener.OnClickEvent.RemoveListener(OnClick);
	}

	public void SetDecorators(List<Inventory.Decorator> decorators, Inventory.Decorator rewardDecorator)
	{
		// Replaces the inspector lists. Launch reads them, so this has to run before it.
		defaultDecorators = decorators;
		defaultRewardDecorator = rewardDecorator;
	}

	#endregion

	#region Private methods
	private List<Inventory.Decorator> GetRandomCommonDecorators()
	{
		List<Inventory.Decorator> randomDecorators = new List<Inventory.Decorator>();
		HashSet<int> randomIndexes = new HashSet<int>();

		// Duplicate draws are discarded and redrawn, so the result has six distinct entries in
		// draw order, or every entry of a shorter list.
		while (randomIndexes.Count < Mathf.Min(6, defaultDecorators.Count))
		{
			// The int overload of Range excludes its upper bound, so index runs from 0 to Count -
			// 1.
			int index = UnityEngine.Random.Range(0, defaultDecorators.Count);
			if (!randomIndexes.Contains(index))
			{
				randomIndexes.Add(index);
				randomDecorators.Add(defaultDecorators[index]);
			}
		}
		// With an empty list the loop bound is zero, so an empty list comes back.
		return randomDecorators;
	}

	private Inventory.Decorator GetRandomRewardDecorator()
	{
		// Needs a nonempty list: Range(0, 0) returns 0, and indexing an empty list throws.
		return defaultDecorators[UnityEngine.Random.Range(0, defaultDecorators.Count)];
	}

	private void CreateDecorationsBox()
	{
		// The box is instantiated once and reused, so later calls only swap the decorators inside
		// it.
		if (decorationsBox == null)
		{
			decorationsBox = Instantiate(decorationsBoxPrefab).GetComponent<DecorationsBox>();
		}
		decorationsBox.SetDecorators(GetRandomCommonDecorators());
		decorationsBox.SetRewardDecorator(defaultRewardDecorator);
	}
	private void SetDecoratorMover()
	{
		decoratorMover.OnDecoratorReturnEvent.AddListener(decorationsBox.ReturnDecorator);
		decoratorMover.OnDecoratorTakeEvent.AddListener(currentDecorator.StopDecorate);
		decoratorMover.OnDecoratorTakeEvent.AddListener(decorationsBox.TryGetDecorator);
		decoratorMover.OnDecoratorTouchDecoratorFallEvent.AddListener(currentDecorator.StartDecorate);
		decoratorMover.OnDecoratorReturnEvent.AddListener(OnDecoratorReturn);
	}

	public void Launch(Action OnCompleteAction)
	{
		Debug.Log("CompleteCoroutine");
		CreateDecorationsBox();
		this.OnCompleteAction = OnCompleteAction;
		PlayerBoundaries.Instance.SetIsRight(true);
		// The box grants this decorator only if defaultDecorators[0] is among the drawn entries.
		// With fewer than six defaults every entry is drawn, so it always is. Until the callback
		// runs, nothing is wired and the state is not Testing, so clicks are ignored.
		decorationsBox.TryGetDecorator(defaultDecorators[0], delegate (Decorator takenDecorator)
		{
			currentDecorator = takenDecorator;
			decoratorMover.SetDecorator(takenDecorator);
			// Must follow the assignment above, since the bindings take the methods of
			// currentDecorator as it is at this moment.
			SetDecoratorMover();
			Tutorial.Instance.SetOnlySprite(PlayerBoundaries.Instance.EdgeRight + 1f, 1f, Tutorial.PositionType.Left, TutorialData.GetSpriteByType(TutorialData.Type.Drop));
			MechanicStateBlockController.Instance.MechanicPhaseState = MechanicState.Testing;
			Time.timeScale = 1f;
		});
	}

	public void OnClick(bool down)
	{
		// A click counts only in the testing state during play, and only when no other area holds
		// the touch or the mechanic already does.
		if (MechanicStateBlockController.Instance.MechanicPhaseState != MechanicState.Testing)
			return;
		if (MechanicStateBlockController.Instance.GameState != GameState.Game)
			return;
		if (MechanicStateBlockController.Instance.CurrentTouchArea != TouchArea.Mechanic &&
			MechanicStateBlockController.Instance.CurrentTouchArea != TouchArea.None)
			return;

		if (down)
		{
			// Pressing claims the touch for the mechanic, and releasing frees it so another area
			// can take the next touch.
			MechanicStateBlockController.Instance.CurrentTouchArea = TouchArea.Mechanic;
			decoratorMover.OnMouseDown();
		}
		else
		{
			MechanicStateBlockController.Instance.CurrentTouchArea = TouchArea.None;
			decoratorMover.OnMouseUp();
		}
	}

	#endregion

	#region Flow

	private void Update()
	{
	}

	private void CollectDropParticles()
	{
		// Sends one collect request per counted particle, then resets the count. With a count of
		// zero nothing is sent.
		for (int i = 0; i < CountDropParticles; i++)
		{
			DropParticleController.Instance.CollectorParticle();
		}

		CountDropParticles = 0;
	}

	private void UpdateCameraPosition()
	{
		Vector2 position = _targetCamera.ScreenToWorldPoint(Input.mousePosition);
		PlayerBoundaries.Instance.ClampPosition(ref position);
		// The clamped pointer point is halved on x: a pointer at x = 8 puts the camera at x = 4,
		// with z fixed at -30.
		Camera.main.transform.position = new Vector3(position.x * 0.5f, position.y, -30f);
	}

	private void OnComplete()
	{
		decoratorMover.OnDecoratorReturnEvent.RemoveListener(decorationsBox.ReturnDecorator);
		decoratorMover.OnDecoratorTakeEvent.RemoveListener(currentDecorator.StopDecorate);
		decoratorMover.OnDecoratorTakeEvent.RemoveListener(decorationsBox.TryGetDecorator);
		decoratorMover.OnDecoratorTouchDecoratorFallEvent.RemoveListener(currentDecorator.StartDecorate);
		decoratorMover.OnDecoratorReturnEvent.RemoveListener(OnDecoratorReturn);
		// The listeners are removed before the callback, so nothing bound by this phase fires once
		// the next step starts.
		Time.timeScale = 1f;
		OnCompleteAction();
	}

	private IEnumerator CompleteCoroutine()
	{
		yield return new WaitForSeconds(1f);
		Tutorial.Instance.SetOnlySprite(PlayerBoundaries.Instance.EdgeRight + 1f, 1f, Tutorial.PositionType.Left, TutorialData.GetSpriteByType(TutorialData.Type.ToMountThere));
		// Each frame moves the camera deltaTime * 3 of the way toward x = EdgeRight - 3 and y = 0.
		// The loop stops within 0.5 of the x target, which Lerp alone would never quite reach.
		// With EdgeRight = 13 and x = 0 at 60 fps, the first frame moves x to 0.5, and the pan
		// ends once x reaches 9.5.
		while (Camera.main.transform.position.x + 0.5f < PlayerBoundaries.Instance.EdgeRight - 3f)
		{
			Vector2 position = Camera.main.transform.position;
			position.x = Mathf.Lerp(Camera.main.transform.position.x, PlayerBoundaries.Instance.EdgeRight - 3f, Time.deltaTime * 3f);
			position.y = Mathf.Lerp(Camera.main.transform.position.y, 0f, Time.deltaTime * 3f);
			Camera.main.transform.position = new Vector3(position.x, position.y, -30f);
			yield return null;
		}

		PlayerBoundaries.Instance.UseMechanicZone = false;
		// This wait runs on real time, unlike the first one, so timeScale does not stretch it.
		yield return new WaitForSecondsRealtime(1f);
		DecoratorMover.runFast = true;
		// With the touch area set to Forward, OnClick ignores every later click, since it accepts
		// only Mechanic or None.
		MechanicStateBlockController.Instance.CurrentTouchArea = TouchArea.Forward;
		Tutorial.Instance.OffSprite();
		OnComplete();
	}

	/// <summary>
	/// The decorator is back in the box: the decoration is done, once, whatever decorator is put
	/// back before it ends.
	/// </summary>
	private void OnDecoratorReturn(Decorator decorator)
	{
		decoratorMover.OnDecoratorReturnEvent.RemoveListener(OnDecoratorReturn);
		StartCoroutine(CompleteCoroutine());
	}

	#endregion
}
