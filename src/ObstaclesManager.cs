using System;
using UnityEngine;

/// <summary>
/// The obstacles of a slicing level. Each obstacle that passes the knife adds its knife's id,
/// signed by the side it passed on; a strategy is done when the count reaches its target (the
/// next one starts from zero), and the level is won when every strategy is done.
/// </summary>
public class ObstaclesManager : MonoBehaviour
{
    [SerializeField] private int[] strategyTargets;

    private int strategyIndex;
    private int strategyCount;

    public int PassedCount { get; private set; }
    public bool IsWin { get; private set; }
    public event Action OnWin;

    public void IncrementStrategyCount(int value)
    {
        strategyCount += value;
        PassedCount++;
    }

    public void CheckStrategyCompletion()
    {
        if (strategyIndex < strategyTargets.Length && strategyCount == strategyTargets[strategyIndex])
        {
            strategyIndex++;
            strategyCount = 0;
        }
    }

    public void CheckForWin()
    {
        if (IsWin || strategyIndex < strategyTargets.Length)
            return;
        IsWin = true;
        OnWin?.Invoke();
    }
}
