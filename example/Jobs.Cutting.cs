using System;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The level's cutting phase: the roll is rolled, then the player taps each time the knife is
    /// ready, and the knife cuts a piece off the roll under it until its cuts are done; the pieces
    /// go on with the rolled dish, the first as GameStash.Roll.
    /// </summary>
    public static bool Cutting()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        bool rolled = false, cut = false;
        var rolling = RollingParts.Launch(() => rolled = true);
        Console.WriteLine($"rolling: {Play(rolling, () => rolled)}");
        var data = RollingParts.Cutting();
        data.Completed = () => cut = true;
        data.Prepare(ScriptableObject.CreateInstance<LevelData>());
        data.Execute();
        Console.WriteLine($"cutting started, roll at {rolling.PlayerRoll.transform.position}");
        int taps = CutTaps(() => cut);
        var pieces = GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container;
        for (int i = 0; i < pieces.Count; i++)
            Console.WriteLine($"piece {i + 1}: {pieces[i].name} cut at {pieces[i].transform.position}");
        Console.WriteLine($"the roll carried on under the knife to {rolling.PlayerRoll.transform.position}");
        Console.WriteLine($"{taps} taps cut {pieces.Count} pieces; they go on with the dish \"{GameManager.Instance.LastRollingDish.name}\", GameStash.Roll = {GameStash.Roll?.name}");
        Console.WriteLine(cut ? "cutting phase completed" : "cutting phase did not complete");
        return cut && pieces.Count == 4 && GameStash.Roll == pieces[0] && Engine.Exceptions.Count == 0;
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
