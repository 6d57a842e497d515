using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's cutting phase: the roll is rolled, then the player taps each time the knife is
    /// ready, and the knife cuts a piece off the roll where it lies until its cuts are done; the pieces
    /// go on with the rolled dish, the first as GameStash.Roll.
    /// </summary>
    public static bool Cutting()
    {
        StartLevelWith<RollingPhaseData>();
        var data = PlayUntil<CutPhaseData>();
        var rolled = (RollingPhaseData)GameManager.Instance.CurrentLevelData.LevelStages[0];
        Console.WriteLine($"cutting started, roll at {rolled.PlayerRoll.transform.position}");
        int taps = CutTaps(() => GameCycle.Instance.CurrentGamePhase != data);
        var pieces = GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container;
        for (int i = 0; i < pieces.Count; i++)
            Console.WriteLine($"piece {i + 1}: {pieces[i].name} cut at {pieces[i].transform.position}");
        Console.WriteLine($"the roll carried on under the knife to {rolled.PlayerRoll.transform.position}");
        Console.WriteLine($"{taps} taps cut {pieces.Count} pieces; they go on with the dish \"{GameManager.Instance.LastRollingDish.name}\", GameStash.Roll = {GameStash.Roll?.name}");
        return pieces.Count == 4 && GameStash.Roll == pieces[0] && Mathf.Abs(pieces[3].transform.position.z - rolled.PlayerRoll.transform.position.z) < 0.01f && CycleMovesOn(data);
    }

    /// <summary>Taps (a press and a release) every ten frames until the cutting is done; returns the taps.</summary>
    private static int CutTaps(Func<bool> done)
    {
        int taps = 0;
        for (; taps < 100 && !done(); taps++)
        {
            Input.SetMouse(Vector3.zero, true);
            Engine.Step();
            Input.SetMouse(Vector3.zero, false);
            Engine.Step(10);
        }
        return taps;
    }
}
