/*
 * Setup caches the Animator, and Open fires its "Open" trigger, so Setup must run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PresentAnimation : Singleton<PresentAnimation>
{
    private Animator presentAnimator;

    protected override void Setup()
    {
        base.Setup();
        presentAnimator = GetComponent<Animator>();
    }

    public void Open()
    {
        presentAnimator.SetTrigger("Open");
    }
}
