/// <summary>
/// Which side of a nigiri a tube is: the Base a plate holds, or the Mine part the player lays on it.
/// </summary>
public enum StackType
{
    Base,
    Mine
}
