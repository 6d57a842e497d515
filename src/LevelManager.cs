using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the level objects of the level being played; the current level is the one under its holder.
/// </summary>
public class LevelManager : Singleton<LevelManager>
{
    public Transform levelObjectHolder;

    public LevelObject CurrentLevel => levelObjectHolder.GetComponentInChildren<LevelObject>();

    /// <summary>
    /// The arrows the player is to press after the cut, from the level's arrow keys.
    /// </summary>
    public List<KeyCode> Patterns { get; private set; }

    public void InitialazePatterns()
    {
        Patterns = new List<KeyCode>(GameManager.Instance.CurrentLevelData.ArrowKey);
    }
}
