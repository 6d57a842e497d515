using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The customer's order: the line of customers comes to the counter, the level's order is
    /// registered, the roll is rolled and its layers handed to the order as the dish; the percent
    /// of the order, the stars, and the customer's emoji; it leaves and the next one comes up.
    /// </summary>
    public static bool Order()
    {
        Player.Boot().Fill(1f);
        if (!Player.RunUntilMain()) return false;
        PlayerData.Instance.tutorials.Value.isShowedRolling = true;
        PersonsQueue queue = GameCycle.Instance.ActivePersonsQueue;
        queue.InitializeQueueOfPersons();
        Engine.Step(120);
        Person first = queue.FirstPersonInQueue;
        Console.WriteLine($"customers in line: {first.name} at the counter {first.transform.position}");

        LevelData level = GameResources.Instance.levels[PlayerData.Instance.level];
        global::Order.Instance.RegisterOrder(level);
        Console.WriteLine($"order of \"{level.name}\": {string.Join(", ", level.GoodIngredients.Select(x => $"{x.Type} {x.MaxLength}"))}");
        var rolling = (RollingPhaseData)level.LevelStages[0];
        bool completed = false;
        rolling.Completed = () => completed = true;
        rolling.Prepare(level);
        rolling.Execute();
        Play(rolling, () => completed);
        // The dish of rolled layers goes to the customer's order, as the serving hands it over.
        var layers = rolling.LevelObject.Surfaces.Where(x => !x.IsOpen && !x.IsBad).ToList();
        layers.ForEach(global::Order.Instance.UpdateIngredient);
        int percent = global::Order.Instance.GetOrderCompleteResult();
        Console.WriteLine($"{layers.Count} layers rolled into the dish: order {percent}% done, {rolling.LevelObject.GetResultStars()} stars");

        queue.StartCoroutine(queue.MakePersonMood());
        Engine.Step();
        string emoji = first.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name.StartsWith("Emoji"))?.name;
        Console.WriteLine($"{first.name} shows {emoji} ({GameStash.PersonFinishEmotion})");
        Engine.Step(180);
        Console.WriteLine($"it leaves: {(first == null ? "gone" : "still here")}; next at the counter: {queue.FirstPersonInQueue.name}");
        return completed && percent == 100 && GameStash.PersonFinishEmotion == Person.EmotionType.delighted && first == null && queue.FirstPersonInQueue != null;
    }
}
