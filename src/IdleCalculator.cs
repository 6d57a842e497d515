using System;
using UnityEngine;

/// <summary>
/// The idle game's figures: what a customer pays at a player's level, and the money shown flying
/// to the wallet every delayRewardFake seconds when enabled.
/// </summary>
[Serializable]
public class IdleCalculator
{
    [SerializeField] private AnimationCurve rewardCustomer = AnimationCurve.Linear(1f, 1f, 100f, 100f);

    public bool enableViewRewardMoneyFake;

    public float delayRewardFake;

    public float EvaluateRewardCustomer(int level)
    {
        return rewardCustomer.Evaluate(level);
    }
}
