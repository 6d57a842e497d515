/// <summary>
/// The player's tools in the scene (its knife controller).
/// </summary>
public class PlayerController : Singleton<PlayerController>
{
}
