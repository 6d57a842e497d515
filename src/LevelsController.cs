using UnityEngine;

/// <summary>
/// The player's level, as GameCycle keeps it: the zero-based index saved under "currentLevel".
/// </summary>
public class LevelsController : Singleton<LevelsController>
{
    public int GetCurrentLevelNumber()
    {
        return PlayerPrefs.GetInt("currentLevel", 0);
    }
}
