using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The customer's order: the level starts with its customer at the counter and its order
    /// registered; its phases are played through the cycle, the rolled layers going to the order;
    /// at the level's end the customer shows its mood by the order's percent, leaves, and the next
    /// level's customer comes up.
    /// </summary>
    public static bool Order()
    {
        StartLevelWith<RollingPhaseData>();
        PersonsQueue queue = GameCycle.Instance.ActivePersonsQueue;
        Person first = queue.FirstPersonInQueue;
        string next = GameManager.Instance.NextLevelData.Person.name;
        Console.WriteLine($"{first.name} at the counter; order: {string.Join(", ", global::Order.Instance.GoodIngredients.Select(x => $"{x.Type} {x.MaxLength}"))}");
        Func<string> emoji = () => first.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.StartsWith("Emoji"))?.name;
        for (GamePhase phase = GameCycle.Instance.CurrentGamePhase; emoji() == null; phase = GameCycle.Instance.CurrentGamePhase)
        {
            Console.WriteLine($"{phase.GetType().Name}: {Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase || emoji() != null)}");
            if (GameCycle.Instance.CurrentGamePhase == phase && emoji() == null)
                return false;
        }
        int percent = global::Order.Instance.GetOrderCompleteResult();
        Console.WriteLine($"level done: order {percent}% done; {first.name} shows {emoji()} ({GameStash.PersonFinishEmotion})");
        Engine.StepUntil(() => first == null, 600);
        Console.WriteLine($"it leaves: {(first == null ? "gone" : "still here")}; next at the counter: {queue.FirstPersonInQueue.name}");
        return percent == 100 && GameStash.PersonFinishEmotion == Person.EmotionType.delighted && first == null && queue.FirstPersonInQueue.name.StartsWith(next) && Engine.Exceptions.Count == 0;
    }
}
