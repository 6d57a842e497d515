using System;
using UnityEngine;

/// <summary>
/// The game's settings: the fixed ones, and the graphics levels that pick how slices are found and
/// drawn.
/// </summary>
public class GameConfig
{
    public static readonly Color DEFAULT_NEXT_BUTTON_COLOR = Color.white;

    public static GameConfig Instance { get; } = new GameConfig();

    public ConfigSettings Settings = new ConfigSettings();

    [Serializable]
    public class ConfigSettings
    {
        public GraphicsSettings Graphics = new GraphicsSettings();
    }

    /// <summary>
    /// Collider 1 finds slices by physics instead of the eye's ray; SliceFinger 1 pulls the slice to
    /// the knife; Slice 2 builds the cut slice's full mesh.
    /// </summary>
    [Serializable]
    public class GraphicsSettings
    {
        public Quality Collider = new Quality();
        public Quality SliceFinger = new Quality { Level = 1 };
        public Quality Slice = new Quality { Level = 2 };
    }

    [Serializable]
    public class Quality
    {
        public int Level;
    }
}
