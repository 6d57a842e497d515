using System.Linq;
using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The scene's game assets: the effects made by name (the nigiri ones and the fish's spawn) and
    /// the nigiri colours.
    /// </summary>
    private static void PartGameStatics()
    {
        var statics = new GameObject("GameStatics").AddComponent<GameStatics>();
        var colors = ScriptableObject.CreateInstance<NigiriColor>();
        colors.FrontColor = new Color(1f, 0.45f, 0.3f);
        var effects = typeof(StringLib).GetFields().Select(f => (string)f.GetValue(null)).Append("FX_Fish_Curvy")
            .Select(name => Engine.BuildAsset(() => new GameObject(name, typeof(ParticleSystem)))).ToList();
        Inspector.Set(statics, "createObjectFX", effects);
        Inspector.Set(statics, "nigiriColor", colors);
    }
}
