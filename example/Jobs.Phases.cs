using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static partial class Jobs
{
    /// <summary>
    /// A player whose save is at the first level (of the given name, if any; from the given level
    /// number on, the levels going round) that begins with a phase of type T taps to start (after
    /// the given set-up of the scene, if any): the cycle prepares and executes that phase, which is
    /// returned.
    /// </summary>
    public static T StartLevelWith<T>(Action setUp = null, string name = null, int from = 0) where T : GamePhase
    {
        Player.Boot().Fill(1f);
        Player.RunUntilMain();
        int index = GameResources.Instance.levels.FindIndex(level => level.LevelStages[0] is T && (name == null || level.name == name));
        int count = GameResources.Instance.levels.Count;
        PlayerData.Instance.level.Value = index + (from + count - 1) / count * count;
        SceneManager.LoadScene(Player.MainScene);
        Engine.Step();
        setUp?.Invoke();
        Pointer.Click(Inspector.Get<Button>(UnityEngine.Object.FindObjectOfType<ScreenStartSlice>(), "holdToStartButton").gameObject);
        var phase = GameCycle.Instance.CurrentGamePhase as T;
        Console.WriteLine($"level {index + 1} \"{GameResources.Instance.levels[index].name}\": the cycle runs {phase?.GetType().Name}");
        return phase;
    }

    /// <summary>Runs frames until the cycle has moved on from the phase (to the level's next phase, or the next level); whether it did, with no exception on the way.</summary>
    public static bool CycleMovesOn(GamePhase phase, int maxFrames = 600)
    {
        int level = PlayerData.Instance.level;
        bool moved = Engine.StepUntil(() => GameCycle.Instance.CurrentGamePhase != phase || PlayerData.Instance.level != level, maxFrames);
        Console.WriteLine(moved ? $"{phase.GetType().Name} completed: the cycle moved on to {GameCycle.Instance.CurrentGamePhase.GetType().Name}" : $"{phase.GetType().Name} did not complete");
        return moved && Engine.Exceptions.Count == 0;
    }

    /// <summary>Plays the level's phases left as the level job does, until the next level starts; whether it did.</summary>
    public static bool FinishLevel()
    {
        int level = PlayerData.Instance.level;
        for (GamePhase phase = GameCycle.Instance.CurrentGamePhase; PlayerData.Instance.level == level; phase = GameCycle.Instance.CurrentGamePhase)
        {
            Console.WriteLine($"then {phase.GetType().Name}: {Play(phase, () => GameCycle.Instance.CurrentGamePhase != phase || PlayerData.Instance.level != level)}");
            if (GameCycle.Instance.CurrentGamePhase == phase && PlayerData.Instance.level == level)
                return false;
        }
        Console.WriteLine($"level done; next level {PlayerData.Instance.level + 1}");
        return Engine.Exceptions.Count == 0;
    }
}
