using UnityEngine;

/// <summary>
/// The player's side of the level: the roll being played and how the camera looks at it.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    public PlayerRoll playerRoll;
    public LookAtMode lookAtMode;
    /// <summary>
    /// The camera's area after the game, set by the multiplier's speed stages from the roll's position.
    /// </summary>
    public Vector2 AfterGameSpace;
    public float BoostTopLeftOffset;
    public float DecraseTopLeftOffset;
}
