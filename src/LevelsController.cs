using UnityEngine;

/// <summary>
/// The player's level, as GameCycle keeps it: the zero-based index in PlayerData.level.
/// </summary>
public class LevelsController : Singleton<LevelsController>
{
    public int GetCurrentLevelNumber()
    {
        return PlayerData.Instance.level;
    }
}
