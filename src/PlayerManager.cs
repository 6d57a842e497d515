using System;
using DG.Tweening;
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
    public CameraHelper cameraHelper;
    /// <summary>
    /// What the camera looks at while the game aims it.
    /// </summary>
    public Transform lookTarget;
    public CutEffect cutEffect;
    public GameObject innerHighlighter;
    public Ingradient InnerDecorater;

    /// <summary>
    /// Raised when the roll's cutting ends.
    /// </summary>
    public event Action OnRollEnded;

    /// <summary>
    /// Called once the roll is on its way to be cut; nothing in the game reads it.
    /// </summary>
    public void AllowTalkt()
    {
    }

    /// <summary>
    /// The camera's look target moves to the point over the duration.
    /// </summary>
    public void DOLookOnTarget(Vector3 target, float duration = 0.3f)
    {
        lookAtMode = LookAtMode.Manual;
        lookTarget.DOKill();
        lookTarget.DOMove(target, duration);
    }

    /// <summary>
    /// The roll stops coming on under the knife.
    /// </summary>
    public void PauseSpawn()
    {
        playerRoll.GetComponent<RollVelocityController>().enabled = false;
    }

    public void EndRoll()
    {
        playerRoll.Stop();
        OnRollEnded?.Invoke();
    }

    /// <summary>
    /// The piece cut at the roll's end jumps up.
    /// </summary>
    public void SpawnJumpup()
    {
        GameManager.Instance.Particle("Jumpup", false, playerRoll.Roll.transform.position);
    }
}
