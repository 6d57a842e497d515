/// <summary>
/// Holds the main camera's tag name as a constant string.
/// </summary>
public static class TagAttributes
{
    public const string MainCamera = "MainCamera";
}
