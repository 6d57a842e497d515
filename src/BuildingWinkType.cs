/// <summary>
/// How the home's buildings wink at the player after a level.
/// </summary>
public enum BuildingWinkType
{
    Win
}
