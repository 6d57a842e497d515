using DG.Tweening;
using UnityEngine;

public class KettlePhaseData : GamePhase
{
    [SerializeField] private GameObject kettlePrefab;
    [SerializeField] private SoupSubstanceData soupSubstanceData;
    [SerializeField] private PhaseProgressBar phaseProgressBarPrefab;
    private GameObject phaseInstance;
    private KettlePhase soupPhase;
    private Vector3 position;

    public override void Clear()
    {
        // Detaches the camera from the phase's camera point and restores the position saved in
        // Prepare with zero rotation.
        Camera.main.transform.parent = null;
        Camera.main.transform.position = position;
        Camera.main.transform.rotation = Quaternion.identity;
    }

    public override void Execute()
    {
        phaseInstance.SetActive(true);
        soupPhase.Launch(OnComplete);
    }

    public override void Prepare(LevelData levelData)
    {
        // Only when the first cooking phase is slicing is the camera position saved; otherwise
        // Clear restores to the default zero vector.
        if (levelData.CookingPhases.Count > 0 && (levelData.CookingPhases[0] is FishSlicePhaseData))
        {
            position = Camera.main.transform.position;
            phaseInstance = new GameObject(nameof(KettlePhase));
            // Kept inactive until Execute so the phase does not run early.
            phaseInstance.SetActive(false);
            soupPhase = phaseInstance.AddComponent<KettlePhase>();
            soupPhase.SetKettle(kettlePrefab, soupSubstanceData, phaseProgressBarPrefab);
        }
        else
        {
            phaseInstance = new GameObject(nameof(KettlePhase));
            phaseInstance.SetActive(false);
            soupPhase = phaseInstance.AddComponent<KettlePhase>();
            soupPhase.SetKettle(kettlePrefab, soupSubstanceData, phaseProgressBarPrefab);
        }

    }

    private void OnComplete()
    {
        CompletePhase();
    }
}
