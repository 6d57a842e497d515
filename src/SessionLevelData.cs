/// <summary>
/// The current level's entry: app_route is its route in the game's level list, e.g. "/Nigiri1".
/// </summary>
public class SessionLevelData
{
    public string app_route = "";
}
