/// <summary>
/// The noodle tuning values the console's "Noodle" panel edits; shared by every noodle.
/// </summary>
public static class NoodleFood
{
    public static float newNormalRadius;
    public static float newImpulsRadius;
    public static float impulsStep;
    public static float normaltStep;
    public static float newForcePower;
    public static float sliceOffset;
}
