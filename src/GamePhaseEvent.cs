/// <summary>
/// Posted by GameCycle as a phase starts: its number, counted from 1, and the order table and the
/// customers' queue it is cooked for.
/// </summary>
public class GamePhaseEvent
{
    public int GamePhase;
    public OrderTable Order;
    public PersonsQueue PersonsQueue;
}
