/// <summary>
/// Blocks the mechanics' touches by state: the mechanic's phase, the game's state and the touch
/// area that owns the touch.
/// </summary>
public class MechanicStateBlockController : Singleton<MechanicStateBlockController>
{
    public MechanicState MechanicPhaseState { get; set; }
    public GameState GameState => GameStateManager.State;
    public TouchArea CurrentTouchArea { get; set; }
}
