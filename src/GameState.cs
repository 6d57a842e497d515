/// <summary>
/// The state of the game, one for every caller; START_GAME, Start and PAUSE_GAME are other names of
/// Game and Pause, Finish of EndPhase.
/// </summary>
public enum GameState
{
    None,
    Level,
    Game,
    Pause,
    EndPhase,
    Lose,
    SelectNewPhase,
    START_GAME = Game,
    PAUSE_GAME = Pause,
    Start = Game,
    Finish = EndPhase
}
