using System;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Decorator : MonoBehaviour
{
	#region Fields

	/// <summary>
	/// Left to subclasses; nothing here reads it.
	/// </summary>
	protected int fuel;

	[SerializeField] private float decoratorRadiusScale = 1f;
	[SerializeField] private float deltaHeight;

	#endregion

	#region Properties

	public int CountDropParticles { get; set; }

	/// <summary>
	/// The pointer's press, move and release on this decorator while the mover holds it.
	/// </summary>
	public PointerEvents Event { get; } = new PointerEvents();

	/// <summary>
	/// The decorator's place: its slot in the box, where it is held and dragged around, and where it
	/// goes back to.
	/// </summary>
	public Transform RotationTarget { get; set; }

	/// <summary>
	/// The decorator as it goes back to its RotationTarget.
	/// </summary>
	public Decorator Return => this;

	public float DecoratorRadiusScale => decoratorRadiusScale;
	public float GetDeltaHeight => deltaHeight;

	#endregion

	#region Methods

	public abstract void StartDecorate();
	public abstract void StopDecorate();
	public abstract void OnReturnDecorator();

	/// <summary>
	/// Called once the decorator has reached the mover's hold: the mover takes its drag from now on.
	/// </summary>
	public void Init(DecoratorMover mover)
	{
		mover.enabled = true;
	}

	[Serializable]
	public class PointerEvents
	{
		public PointerAction Down = new PointerAction();
		public PointerAction Move = new PointerAction();
		public PointerAction Up = new PointerAction();
	}

	[Serializable]
	public class PointerAction
	{
		private Action<PointerEventData> actions;

		public void Add(Action<PointerEventData> action) => actions += action;
		public void Subtrack(Action<PointerEventData> action) => actions -= action;
		public void Invoke(PointerEventData eventData) => actions?.Invoke(eventData);
	}

	#endregion
}
