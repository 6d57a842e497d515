using UnityEngine;

/// <summary>The scene "Main": the game's objects, as the scene file holds them in Unity.</summary>
public static class MainSceneBuilder
{
    public static void Build()
    {
        new GameObject("Main Camera") { tag = "MainCamera" };
    }
}
