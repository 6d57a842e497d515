/// <summary>
/// Whether the game plays the sharp roll's cutting by itself, without waiting for the player.
/// </summary>
public static class AutoPlayController
{
    public static bool SharpRollAutoPlay;
}
