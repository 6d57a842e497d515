using UnityEngine;

/// <summary>
/// The prefabs of the phases that are made when their level step runs.
/// </summary>
public class PrefabController : Singleton<PrefabController>
{
	[SerializeField] private GameObject decorationPhasePrefab;
	[SerializeField] private GameObject rubbingPhasePrefab;
	[SerializeField] private GameObject sprinklingPhasePrefab;

	public GameObject DecorationPhasePrefab => decorationPhasePrefab;
	public GameObject RubbingPhasePrefab => rubbingPhasePrefab;
	public GameObject SprinklingPhasePrefab => sprinklingPhasePrefab;
}
