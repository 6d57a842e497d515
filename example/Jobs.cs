using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Each job of the game, played from the start as a player would.</summary>
public static partial class Jobs
{
    public static bool Level()
    {
        GameInit init = Player.Boot();
        Console.WriteLine("boot: GameInit started, loading \"Main\"");
        init.Fill(1f);
        bool loaded = Player.RunUntilMain();
        Console.WriteLine(loaded ? $"scene \"{SceneManager.GetActiveScene().name}\" loaded at frame {Time.frameCount}" : "scene \"Main\" did not load");
        return loaded && PlayLevels(2 * GameResources.Instance.levels.Count);
    }
}
