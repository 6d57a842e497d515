using System;
using System.Linq;
using FishCleaning;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish cleaning, first phase of the sashimi level as the game's cycle runs it:
    /// FishCleaningPhaseData makes the phase from the player's mechanic item, taps cut the fish
    /// layer by layer, the clean fish leaves and the cycle moves on.
    /// </summary>
    public static bool FishCleaning()
    {
        var data = StartLevelWith<FishCleaningPhaseData>();
        Engine.Step(2);
        var bar = UnityEngine.Object.FindObjectOfType<PhaseProgressBar>();
        Console.WriteLine($"fish on the table, progress bar shown: {bar != null && bar.gameObject.activeSelf}");
        FishTaps(() => false, 3, true);
        return CycleMovesOn(data);
    }

    /// <summary>Taps until the fish is clean or the taps run out; returns the layers cleaned, of all.</summary>
    private static string FishTaps(Func<bool> done, int taps = 10, bool print = false)
    {
        var fish = UnityEngine.Object.FindObjectOfType<Fish>();
        string cleaned = "";
        for (int tap = 1; tap <= taps && !done() && fish.layers.Any(x => x.status != Fish.LayerStatus.Done); tap++)
        {
            FishCleaningParts.Tap();
            cleaned = $"{fish.layers.Count(x => x.status == Fish.LayerStatus.Done)} of {fish.layers.Count} layers cleaned";
            if (print)
                Console.WriteLine($"tap {tap}: {cleaned}");
        }
        return cleaned;
    }
}
