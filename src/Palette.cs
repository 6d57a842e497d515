using UnityEngine;

/// <summary>
/// The game's colours; Current is the palette in use.
/// </summary>
public class Palette
{
    public static Palette Current { get; set; } = new Palette();

    public Color Red = new Color(0.91f, 0.25f, 0.24f);
}
