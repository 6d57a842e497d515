using UnityEngine;

/// <summary>
/// The level being played: its scene objects and its data.
/// </summary>
public class LevelController : Singleton<LevelController>
{
    [SerializeField] private LevelPrefab levelPrefab;
    [SerializeField] private LevelData levelData;

    public LevelPrefab LevelPrefab => levelPrefab;

    public LevelData LevelData => levelData;
}
