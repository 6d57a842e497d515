/// <summary>
/// Where the current mechanic is: waiting for its parts, or open to the player's touches.
/// </summary>
public enum MechanicState
{
    None,
    Testing
}
