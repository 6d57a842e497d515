/*
 * Drives the Animator's Rolling flag, and StartRolling also sets the playback speed.
 */
using UnityEngine;

/// <summary>
/// The roll's turning animation.
/// </summary>
public class RollAnimation : MonoBehaviour
{
    [SerializeField] private Animator animator;

    public void StartRolling(float speed = 1f)
    {
        animator.speed = speed;
        animator.SetBool("Rolling", true);
    }

    public void StopRolling()
    {
        // The speed keeps its last value after stopping.
        animator.SetBool("Rolling", false);
    }
}
