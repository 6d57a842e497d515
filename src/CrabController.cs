using UnityEngine;

/// <summary>
/// The crab at the counter. With an expression animator of its own, a good rating makes it shine
/// (the animator's "Shine") instead of the emojis flying.
/// </summary>
public class CrabController : Singleton<CrabController>
{
    [SerializeField] private Animator expressionHandler;

    public Animator ExpressionHandler => expressionHandler;

    public void UpdateShine(int shine)
    {
        expressionHandler.SetFloat("Shine", shine);
    }
}
