using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Jobs
{
    /// <summary>
    /// The decoration, as the level cycle runs it (the player holds the Kek item that opens it):
    /// a shaker comes from the box into the hand, the player drags it over the dish and lets go, it
    /// goes back to its slot and the phase completes.
    /// </summary>
    public static bool Decoration()
    {
        var data = StartLevelWith<DecorationPhaseData>(() => Inventory.Item.References.Kek.Buyed = true);
        var mover = UnityEngine.Object.FindObjectOfType<DecorationPhase>().GetComponentInChildren<DecoratorMover>(true);
        Engine.StepUntil(() => mover.enabled, 120);
        Decorator shaker = mover.CurrentDecorator;
        Vector3 slot = shaker.RotationTarget.position;
        Console.WriteLine($"{shaker.name} taken from the box into the hand at {slot}");

        DecorationPress(slot);
        DecorationMove(slot, new Vector3(1f, 0f, 0f), 20);
        Console.WriteLine($"dragged over the dish: {shaker.transform.position} ({Vector3.Distance(slot, shaker.transform.position):0.00} from its slot)");
        DecorationRelease(new Vector3(1f, 0f, 0f));
        Engine.StepUntil(() => shaker.transform.parent == shaker.RotationTarget, 120);
        Console.WriteLine($"let go: back in its slot at {shaker.transform.position}");
        bool completed = CycleMovesOn(data);
        return completed && shaker.transform.position == slot;
    }

    /// <summary>The level's decoration step, as its asset holds it: six shakers and the reward one.</summary>
    public static DecorationPhaseData DecorationData()
    {
        var data = ScriptableObject.CreateInstance<DecorationPhaseData>();
        Inspector.Set(data, "commonDecorators", Enumerable.Range(0, 6).Select(i => DecorationParts.Shaker("Shaker" + i)).ToList());
        Inspector.Set(data, "rewardDecorator", DecorationParts.Shaker("GoldShaker"));
        return data;
    }

    /// <summary>Presses the touch area over a world point.</summary>
    public static void DecorationPress(Vector3 at)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(at);
        Input.SetMouse(screen, true);
        Pointer.Down(UnityEngine.Object.FindObjectOfType<OnClickListener>().gameObject, screen);
        Engine.Step();
    }

    /// <summary>Moves the pressed finger from one world point to another, one step a frame.</summary>
    public static void DecorationMove(Vector3 from, Vector3 to, int frames)
    {
        Vector3 start = Camera.main.WorldToScreenPoint(from), end = Camera.main.WorldToScreenPoint(to);
        for (int i = 1; i <= frames; i++)
        {
            Input.SetMouse(Vector3.Lerp(start, end, i / (float)frames), true);
            Engine.Step();
        }
    }

    public static void DecorationRelease(Vector3 at)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(at);
        Input.SetMouse(screen, false);
        Pointer.Up(screen);
        Engine.Step();
    }
}
