using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Jobs
{
    /// <summary>
    /// Choosing the plate: a tap switches to the next plate on the shelf, holding brings it to the
    /// table, where it stops; the next button sets it down and the switch completes.
    /// </summary>
    public static bool PlateSwitch()
    {
        var data = StartLevelWith<PlateSwitchPhaseData>();
        Engine.Step();
        var phase = UnityEngine.Object.FindObjectOfType<PlateSwitchPhase>();
        Console.WriteLine($"{phase.CurrentPlate.name} in the grip");
        PlateSwitchPress(2);
        Console.WriteLine($"tap: {phase.CurrentPlate.name} in the grip");
        PlateSwitchPress(90);
        Plate plate = phase.CurrentPlate;
        Console.WriteLine($"hold: {plate.name} at {plate.transform.position}, stopped: {plate.IsStopped}");
        Pointer.Click(InputController.Instance.PlateSwitch.NextButton.gameObject);
        bool moved = CycleMovesOn(data);
        Console.WriteLine($"next: {GameStash.Plate?.name} set down at {plate.transform.position}");
        return moved && GameStash.Plate == plate && plate.name.StartsWith("Blue");
    }

    /// <summary>Presses the plate switch screen's tap area for some frames and lets go.</summary>
    public static void PlateSwitchPress(int frames)
    {
        var area = InputController.Instance.PlateSwitch.transform.Find("TapArea").gameObject;
        Pointer.Down(area);
        Engine.Step(frames);
        Pointer.Up(Vector2.zero);
        Engine.Step();
    }
}
