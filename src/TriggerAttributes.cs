/// <summary>
/// Two trigger kinds: the game state changing, or a phase completing.
/// </summary>
public enum TriggerAttributes
{
    GameStateChanged,
    PhaseCompleted
}
