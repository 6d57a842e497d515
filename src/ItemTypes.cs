/// <summary>
/// What an item dresses: the character's skin, or the paper of the tyre pattern, which is never
/// kept as a present.
/// </summary>
public enum ItemTypes
{
    None,
    PatternPaperTire
}
