/// <summary>
/// The level's cutting state: a slicer cuts only while the level lets it.
/// </summary>
public static class Level
{
    public static bool CanSlice;
}
