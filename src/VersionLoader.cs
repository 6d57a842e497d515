using System.Collections.Generic;

/// <summary>
/// The game versions by name, "default" first, and the one chosen.
/// </summary>
public static class VersionLoader
{
    public static Dictionary<string, ABVersion> versions = new Dictionary<string, ABVersion>
    {
        { "default", ABVersion.A },
        { "A", ABVersion.A },
        { "B", ABVersion.B }
    };
    public static string currentVersion = "default";
}
