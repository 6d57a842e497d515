/// <summary>
/// What a rolling layer is in its level: a plain layer, a key, or a holder opened by the key.
/// </summary>
public enum SurfaceType
{
    Default = 0,
    Key = 1,
    KeyHolder = 2
}
