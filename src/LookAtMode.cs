/// <summary>
/// Whether the camera turns to its target by itself or is aimed by the game.
/// </summary>
public enum LookAtMode
{
    AutoLookAt,
    Manual,
    FollowPlayerLookAsTarget
}
