using UnityEngine;

/// <summary>
/// The star of a buff, idling until the rolling starts.
/// </summary>
public class BuffStar : MonoBehaviour
{
    [SerializeField] private Animator animator;

    public void StopIdle()
    {
        animator.SetBool("Idle", false);
    }
}
