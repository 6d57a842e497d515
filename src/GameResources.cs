using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's levels in the order they are played; the saved level number is the index.
/// </summary>
public class GameResources : Singleton<GameResources>
{
    public List<LevelData> levels = new List<LevelData>();
}
