/// <summary>
/// The mode the game is in; effects that must hold still while the game is paused read it.
/// </summary>
public abstract class AGameState
{
    public static GameMode CurrentMode { get; set; } = GameMode.Game;
}
