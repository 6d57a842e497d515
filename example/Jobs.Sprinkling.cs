using System;
using System.Linq;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// Sprinkling, as the level cycle runs it on the rolls the serving left on the plate: a press
    /// on each roll takes up its spice, which follows the finger over the roll, sprinkling; let
    /// go, it goes to its place; with every spice put back the phase completes.
    /// </summary>
    public static bool Sprinkling()
    {
        var data = StartLevelWith<SprinklingPhaseData>(SprinklingParts.RollsOnPlate);
        Engine.Step();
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
        return CycleMovesOn(data);
    }
}
