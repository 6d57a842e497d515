using UnityEngine;

public static partial class MainSceneBuilder
{
    private static void PartGameManager()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
    }
}
