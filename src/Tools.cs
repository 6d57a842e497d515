/// <summary>
/// The distance covered in the level being played.
/// </summary>
public static class Tools
{
    public static float Distance;
}
