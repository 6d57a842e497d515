using Inventory;
using System.Collections.Generic;
using UnityEngine;

public class RubbingPhaseData : GamePhase
{
    [SerializeField] private List<Inventory.DrapedFood> commonFood;
    [SerializeField] private DrapedFood rewardFood;
    [SerializeField] private Grater grater;

    private RubbingPhase phaseInstance;

    /// <summary>
    /// Only unsubscribes from the phase instance; nothing here subscribes, so this is a no-op
    /// unless the handler was attached elsewhere.
    /// </summary>
    public override void Clear()
    {
        if (phaseInstance != null)
        {
            phaseInstance.OnComplete -= OnComplete;
        }
    }

    public override void Execute()
    {
        phaseInstance.StartPhase();
    }

    public override void Prepare(LevelData levelData)
    {
    }

    private void OnComplete()
    {
        CompletePhase();
    }
}
