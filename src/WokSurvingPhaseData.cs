using UnityEngine;

public class WokSurvingPhaseData : GamePhase
{
	public WokSurvingPhase WokSurvingPhase => _wokSurvinghPhase;

	private WokSurvingPhase _wokSurvinghPhase;

	public override void Clear()
	{
	}

	public override void Execute()
	{
		// Stops every unlocked kitchen before the wok phase starts.
		foreach (Kitchen kitchen in Game.Instance.KitchenController.GetUnlockedKitchens(downKichen: false))
			kitchen.IsStart = false;

		_wokSurvinghPhase.Launch();
		// The serving stage has no input of its own: the phase is done once it is launched.
		CompletePhase();
	}

	public override void Prepare(LevelData levelData)
	{
		base.Prepare(levelData);
		_wokSurvinghPhase = TransactionService.Container.Resolve<WokSurvingPhase>();
	}
}
