/*
 * Runs the decoration phase only when the inventory holds the decorator whose guid matches
 * Inventory.Item.References.Kek. Otherwise the phase completes at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecorationPhaseData : GamePhase
{
	#region Fields

	[SerializeField] private List<Inventory.Decorator> commonDecorators;
	[SerializeField] private Inventory.Decorator rewardDecorator;
	private DecorationPhase phaseInstance;

	#endregion

	#region Methods

	public override void Execute()
	{
		if (Database.Instance.GetInventoryItems<Inventory.Decorator>().Exists(x => x.ItemGuid == Inventory.Item.References.Kek.ItemGuid))
		{
			phaseInstance = GameObject.Instantiate(PrefabController.Instance.DecorationPhasePrefab).GetComponent<DecorationPhase>();
			phaseInstance.SetDecorators(commonDecorators, rewardDecorator);
			phaseInstance.Launch(OnComplete);
		}
		else
			OnComplete();
	}

	public override void Clear()
	{
		// This uses Unity's null check, so nothing is destroyed when the phase was skipped or its
		// object is already gone.
		if (phaseInstance)
			GameObject.Destroy(phaseInstance.gameObject);
	}

	public override void Prepare(LevelData levelData)
	{
	}

	private void OnComplete()
	{
		CompletePhase();
	}

	#endregion
}
