/// <summary>
/// The state of the game, one for every caller; START_GAME and PAUSE_GAME are other names of Game
/// and Pause.
/// </summary>
public enum GameState
{
    None,
    Menu,
    Level,
    Game,
    Pause,
    EndPhase,
    Lose,
    SelectNewPhase,
    START_GAME = Game,
    PAUSE_GAME = Pause
}
