/// <summary>
/// Which part of the game owns the player's touch.
/// </summary>
public enum TouchArea
{
    None,
    Mechanic,
    Forward
}
