/*
 * Interface for a serving dish. It exposes the dish's scene objects, anchor transforms, phase data
 * and color, and methods that create it, add food to it and animate it.
 */
using UnityEngine;

public interface ISurvDish
{
	public GameObject DishObject { get; }
	public Transform Transform { get; }
	public Transform StartSurvPosition { get; }
	/// <summary>
	/// DishPosition is the only settable member here, so callers can move the dish through the
	/// interface.
	/// </summary>
	public Vector3 DishPosition { get; set; }
	public Transform CollectBagPosition { get; }
	public GameObject WokMesh { get; }
	public GameObject WokCapMesh { get; }
	public DishPhaseData PhaseData { get; }
	public ColorType ColorType { get; }

	public Bounds GetBounds();
	public void LaunchOnStartPhase(WokSurvingStartPhase wokPhase);
	public void AddFoodToDish(GameObject food);
	/// <summary>
	/// isCompelteFall defaults to false, so callers may omit it.
	/// </summary>
	public void AnimateFalling(bool isCompelteFall = false);
	public void Create(Vector3 position, GameObject parent);
}
