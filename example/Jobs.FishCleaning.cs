using System;
using System.Linq;
using FishCleaning;
using UnityEngine;

public static partial class Jobs
{
    /// <summary>
    /// The fish cleaning as the game's cycle runs it: FishCleaningPhaseData makes the phase from the
    /// player's mechanic item, taps cut the fish layer by layer, the clean fish leaves and the
    /// phase completes.
    /// </summary>
    public static bool FishCleaning()
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        Database.Instance.Items.Add(FishCleaningParts.Item());
        return PlayFishPhase(ScriptableObject.CreateInstance<FishCleaningPhaseData>(), () =>
        {
            Engine.Step(2);
            var fish = UnityEngine.Object.FindObjectOfType<Fish>();
            var bar = UnityEngine.Object.FindObjectOfType<PhaseProgressBar>();
            Console.WriteLine($"fish on the table, progress bar shown: {bar != null && bar.gameObject.activeSelf}");
            for (int tap = 1; tap <= 3; tap++)
            {
                FishCleaningParts.Tap();
                Console.WriteLine($"tap {tap}: {fish.layers.Count(x => x.status == Fish.LayerStatus.Done)} of {fish.layers.Count} layers cleaned");
            }
        });
    }

    /// <summary>
    /// Plays a level of the one fish phase from GameCycle; true when the phase completes.
    /// </summary>
    private static bool PlayFishPhase(GamePhase phase, Action play)
    {
        var level = ScriptableObject.CreateInstance<LevelData>();
        level.name = phase.GetType().Name;
        level.positions = new[] { GameCycle.Instance.currentPhaseTransform };
        Inspector.Set(level, "levelStages", new System.Collections.Generic.List<GamePhase> { phase });
        GameResources.Instance.levels[PlayerData.Instance.level] = level;
        Inspector.Set(GameCycle.Instance, "level", level);
        GameCycle.Instance.StartCycle();
        Console.WriteLine($"{level.name} started by GameCycle");
        bool completed = false;
        phase.Completed = () => completed = true;
        play();
        Engine.StepUntil(() => completed, 900);
        Console.WriteLine(completed ? $"phase completed at frame {Time.frameCount}" : "phase not completed");
        return completed && Engine.Exceptions.Count == 0;
    }
}
