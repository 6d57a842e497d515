/// <summary>
/// Whether a roll is still being played or has been rolled.
/// </summary>
public enum SurfaceState
{
    Playable,
    Rolled
}
