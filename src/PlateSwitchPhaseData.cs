using UnityEngine;

/// <summary>
/// The plate switch as a phase of the level: it brings out the shelf of plates, and once the
/// player has set one down on the table that plate stays for the phases after it.
/// </summary>
public class PlateSwitchPhaseData : GamePhase
{
    [SerializeField] private PlateSwitchPhase phasePrefab;
    private PlateSwitchPhase phaseInstance;

    public override void Execute()
    {
        phaseInstance = Object.Instantiate(phasePrefab);
        phaseInstance.Launch(OnComplete);
    }

    public override void Clear()
    {
        if (phaseInstance)
            Object.Destroy(phaseInstance.gameObject);
    }

    private void OnComplete()
    {
        GameStash.Plate = phaseInstance.CurrentPlate;
        CompletePhase();
    }
}
