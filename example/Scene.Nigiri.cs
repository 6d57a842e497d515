using System.Collections.Generic;
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The scene's game assets: the effects made by name and the nigiri colours.</summary>
    private static void PartGameStatics()
    {
        var statics = new GameObject("GameStatics").AddComponent<GameStatics>();
        var colors = ScriptableObject.CreateInstance<NigiriColor>();
        colors.FrontColor = new Color(1f, 0.45f, 0.3f);
        Inspector.Set(statics, "createObjectFX", new List<GameObject>());
        Inspector.Set(statics, "nigiriColor", colors);
    }
}
