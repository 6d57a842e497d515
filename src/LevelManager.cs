using UnityEngine;

/// <summary>
/// Holds the level objects of the level being played.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public Transform levelObjectHolder;
}
