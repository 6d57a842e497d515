/// <summary>
/// What happened in the levels played, kept across rolls.
/// </summary>
public static class LevelsGameParameters
{
    public static bool isSpeedTrailPlayed;
    public static bool isSpeedTrailStop;
    public static int CountPublishWasSiliced;

    /// <summary>
    /// Praise texts shown so far; it picks the next word of the praise cycle.
    /// </summary>
    public static int countOfText;
}
