using UnityEngine;

/// <summary>
/// The game's fixed settings.
/// </summary>
public class GameConfig
{
    public static readonly Color DEFAULT_NEXT_BUTTON_COLOR = Color.white;
}
