using UnityEngine;

/// <summary>
/// The sashimi cut's offsets, and its cap's.
/// </summary>
public static class Cutter
{
    public static Vector2 offsets;
    public static Vector2 capOffsets;
}
