/// <summary>
/// The soup tuning values: a noodle segment's weight, the wave strength and the particles' size range.
/// </summary>
public static class SoupFood
{
    public static float noodleSegmentWeight;
    public static float waveStrength;
    public static float psStart;
    public static float psEnd;
}
