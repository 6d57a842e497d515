/*
 * Prepare instantiates the rubbing phase prefab taken from PrefabController. Execute hands it the
 * common and reward food and launches it, forwarding completion to CompletePhase. Clear destroys
 * it if it was prepared.
 */
using Inventory;
using System.Collections.Generic;
using UnityEngine;

public class RubbingPhaseData : GamePhase
{
    [SerializeField] private List<Inventory.DrapedFood> commonFood;
    [SerializeField] private DrapedFood rewardFood;
    [SerializeField] private Grater grater;

    private RubbingPhase phaseInstance;

    public override void Clear()
    {
        if (phaseInstance != null)
        {
            Destroy(phaseInstance.gameObject);
        }
    }

    public override void Execute()
    {
        phaseInstance.SetFood(commonFood, rewardFood);
        phaseInstance.Launch(OnComplete);
    }

    public override void Prepare(LevelData levelData)
    {
        phaseInstance = Instantiate(PrefabController.Instance.RubbingPhasePrefab).GetComponent<RubbingPhase>();
    }

    private void OnComplete()
    {
        CompletePhase();
    }
}
