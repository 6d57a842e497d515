using UnityEngine;

/// <summary>
/// Holds the level objects of the level being played; the current level is the one under its holder.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public Transform levelObjectHolder;

    public LevelObject CurrentLevel => levelObjectHolder.GetComponentInChildren<LevelObject>();
}
