using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Sprinkling, as the level cycle runs it after the roll's rolling, cutting and serving, on the
    /// rolls the serving left on the plate.
    /// </summary>
    public static bool Sprinkling()
    {
        StartLevelWith<RollingPhaseData>(name: "Spiced roll");
        var data = PlayUntil<SprinklingPhaseData>();
        Engine.Step();
        Console.WriteLine($"{GameStash.RollsOnPlate.Count} rolls on the plate: {string.Join(", ", GameStash.RollsOnPlate.Select(x => x.transform.position))}");
        Console.WriteLine(Sprinkle(() => GameCycle.Instance.CurrentGamePhase != data));
        return CycleMovesOn(data);
    }

    /// <summary>
    /// A press on each roll takes up its spice, which follows the finger over the roll, sprinkling;
    /// let go, it goes to its place; with every spice put back the phase completes.
    /// </summary>
    private static string Sprinkle(Func<bool> done)
    {
        foreach (var place in UnityEngine.Object.FindObjectsOfType<SlicedSpicesPlace>())
        {
            Vector3 roll = place.rollPos.position;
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
        Engine.StepUntil(done, 600);
        return $"{GameStash.RollsOnPlate.Count} rolls on the plate sprinkled";
    }
}
