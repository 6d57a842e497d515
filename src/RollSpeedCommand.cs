using System;
using Assets.Scripts.Surfaces;
using MobileConsole;

/// <summary>
/// Sets the roll's move speed to one of RollSettings.speeds: Slow, Normal or Fast.
/// </summary>
[ExecutableCommand("rollSpeed")]
public class RollSpeedCommand : Command
{
    private static readonly string[] names = { "Slow", "Normal", "Fast" };

    public override void Execute(string[] args)
    {
        RollMover.moveSpeed = RollSettings.speeds[Array.IndexOf(names, args[0])];
    }
}
