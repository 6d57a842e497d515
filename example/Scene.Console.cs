using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The debug console's switch.</summary>
    private static void PartConsole()
    {
        new GameObject("GameDebug").AddComponent<GameDebug>();
    }
}
