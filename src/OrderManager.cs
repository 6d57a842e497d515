/// <summary>
/// The order's phases as the customer sees them: the last one completed, and the level's cycle
/// moved on when one is done.
/// </summary>
public class OrderManager : Singleton<OrderManager>
{
    public IOrder LastComplited { get; set; }

    public void CompliteGamePhase()
    {
        if (TutorialManager.Instance.IsTutorial)
            TutorialManager.Instance.EndTutorial();
        GameCycle.Instance.CurrentGamePhase.Completed();
    }
}
