using UnityEngine;

public abstract class Decorator : MonoBehaviour
{
	#region Fields

	/// <summary>
	/// Left to subclasses; nothing here reads it.
	/// </summary>
	protected int fuel;

	#endregion

	#region Properties

	public int CountDropParticles { get; set; }

	#endregion

	#region Methods

	public abstract void StartDecorate();
	public abstract void StopDecorate();
	public abstract void OnReturnDecorator();

	#endregion
}
