/// <summary>
/// What the camera helper is showing: the game, or the finished roll.
/// </summary>
public enum CameraState
{
    Game,
    Finish
}
