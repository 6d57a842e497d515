using UnityEngine;

/// <summary>
/// The player's side of the level: the roll being played and how the camera looks at it.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    public PlayerRoll playerRoll;
    public LookAtMode lookAtMode;
}
