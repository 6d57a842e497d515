/// <summary>
/// An offer or an ad shown at home, kept by HomeObjectAdditionalHelper; GameStateChange moves the
/// game to a new state.
/// </summary>
public class Id
{
    public static void GameStateChange(GameState state)
    {
        GameStateManager.State = state;
    }
}
