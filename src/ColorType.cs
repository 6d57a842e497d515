/// <summary>
/// The colour of a serving dish's plate.
/// </summary>
public enum ColorType
{
    Red,
    Blue
}
