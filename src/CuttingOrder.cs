using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cutting's order; it registers nothing and always returns 0.
/// </summary>
public class CuttingOrder : MonoBehaviour, IOrder
{
    public bool IsAccount { get; }
    public OrderPhaseType PhaseType { get; }

    public void RegisterOrder()
    {
    }

    public int GetResult()
    {
        return 0;
    }

    private Action<List<GameObject>> _output;

    public void SetOutput(Action<List<GameObject>> output)
    {
        _output = output;
    }

    /// <summary>
    /// The roll's slices go out once the knife has cut it, or at once, the whole roll as one slice,
    /// when the cutting is skipped.
    /// </summary>
    public void Launch(bool isSkip)
    {
        if (isSkip)
        {
            PlayerManager.Instance.playerRoll.RollingPhaseData.GetDataForNextCuttingProcess(true);
            Output();
        }
        else
            PlayerManager.Instance.OnRollEnded += Output;
    }

    private void Output()
    {
        PlayerManager.Instance.OnRollEnded -= Output;
        _output(GameManager.Instance.LastRollingDish.GetComponentInChildren<SlicingSystem>().Container);
    }
}
