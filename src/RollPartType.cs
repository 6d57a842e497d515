/// <summary>
/// Whether a roll holds an inner ingredient.
/// </summary>
public enum RollPartType
{
    Outer,
    Inner
}
