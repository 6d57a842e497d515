/// <summary>
/// Two modes for the game to be in: played or paused.
/// </summary>
public enum GameMode
{
    Game,
    Pause
}
