using UnityEngine;

/// <summary>
/// The characters' animator parameters, set by name.
/// </summary>
public static class AnimatorExtensions
{
    public static void AnimWalk(this Animator animator)
    {
        animator.SetBool("IsWalk", true);
    }
}
