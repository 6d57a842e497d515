/// <summary>
/// The game's UIs that UIModule hands out.
/// </summary>
public enum UIType
{
    HUD
}
