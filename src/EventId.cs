/// <summary>
/// What a posted sound event is for.
/// </summary>
public enum EventId
{
    ItemRoll = 0
}
