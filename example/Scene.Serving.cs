using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The game's manager, which keeps the last rolled dish for the serving.</summary>
    private static void PartGameManager()
    {
        new GameObject("GameManager", typeof(AudioSource)).AddComponent<GameManager>();
    }
}
