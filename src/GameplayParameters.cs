/// <summary>
/// The rolling's tuning shared by the game.
/// </summary>
public static class GameplayParameters
{
    /// <summary>
    /// How fast the roll moves, in units a second.
    /// </summary>
    public static float MoveSpeed = 4f;
}
