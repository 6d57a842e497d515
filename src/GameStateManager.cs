/// <summary>
/// Holds the current GameState.
/// </summary>
public static class GameStateManager
{
    public static GameState State;
}
