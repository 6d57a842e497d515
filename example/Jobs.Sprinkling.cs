using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Sprinkling, as the level runs its step: a press on each roll takes up its spice, which
    /// follows the finger over the roll, sprinkling; let go, it goes to its place; with every
    /// spice put back the phase completes.
    /// </summary>
    public static bool Sprinkling()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        GameStateManager.State = GameState.Game;
        SprinklingParts.RollsOnPlate();
        bool completed = false;
        var data = SprinklingParts.Data();
        data.Completed = () => completed = true;
        data.Prepare(SprinklingLevel());
        data.Execute();
        Engine.Step();
        foreach (var place in UnityEngine.Object.FindObjectsOfType<SlicedSpicesPlace>())
        {
            Vector3 roll = place.rollPos.position;
            Input.SetMouse(Camera.main.WorldToScreenPoint(roll), true);
            for (int i = 0; i < 30; i++)
            {
                Input.SetMouse(Camera.main.WorldToScreenPoint(roll + new Vector3(Mathf.Sin(i * 0.5f), 0f, 0.5f)), true);
                Engine.Step();
            }
            int sprinkles = GameObject.FindObjectsOfType<Transform>().Count(t => t.name == "Sprinkle(Clone)");
            Console.WriteLine($"{place.sliceSpice.name} over {place.name}: {place.sliceSpice.transform.position}, {sprinkles} sprinkles so far, clock x{Timer.Instance.TimeMulti:0.0}");
            Input.SetMouse(Camera.main.WorldToScreenPoint(roll), false);
            Engine.Step(30);
            Console.WriteLine($"let go: {place.sliceSpice.name} at its place {place.sliceSpice.transform.position}");
        }
        Engine.StepUntil(() => completed, 120);
        Console.WriteLine(completed ? "sprinkling phase completed" : "sprinkling phase did not complete");
        return completed;
    }

    /// <summary>A level whose dish has a spice among its parts, as sprinkling needs.</summary>
    public static LevelData SprinklingLevel()
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        var dish = new LevelData.DishItem();
        dish.SubItems.Add(new LevelData.DishItem { OtherKeywords = { "Spice" } });
        Inspector.Set(level, "itemObjectSelectedData", dish);
        return level;
    }
}
