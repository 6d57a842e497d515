/// <summary>
/// Fixed values of the game.
/// </summary>
public static class Constants
{
    public const float TRAIL_DISSAPPEARANCE_TIME_SECONDS = 0.25f;
}
