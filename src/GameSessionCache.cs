/// <summary>
/// What the session keeps of the level being played.
/// </summary>
public static class GameSessionCache
{
    public static SessionLevelData CurrentLevelData = new SessionLevelData();
}
