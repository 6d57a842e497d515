/// <summary>
/// The panels UIManager opens over the game.
/// </summary>
public enum PanelTag
{
    Tutorial,
    PrepareArrow
}
