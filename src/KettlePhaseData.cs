/*
 * Wraps KettlePhase as a game phase. Prepare saves the camera pose, then builds an inactive object
 * holding a KettlePhase configured from the serialized prefab, substance and bar. Execute
 * activates that object and launches it, with completion routed to CompletePhase. Clear restores
 * the camera and destroys both the kettle container and the phase object.
 */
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
    private Quaternion rotation;

    public override void Clear()
    {
        // Detaches the camera from the phase's camera point and puts it back where Prepare found it.
        Camera.main.transform.parent = null;
        Camera.main.transform.position = position;
        Camera.main.transform.rotation = rotation;
        // Found by name, so this must match the name KettlePhase gives its container.
        Destroy(GameObject.Find("kettle container"));
        Destroy(phaseInstance);
    }

    public override void Execute()
    {
        phaseInstance.SetActive(true);
        soupPhase.Launch(OnComplete);
    }

    public override void Prepare(LevelData levelData)
    {
        // Captured before KettlePhase reparents and moves the camera, so Clear can undo that.
        position = Camera.main.transform.position;
        rotation = Camera.main.transform.rotation;
        if (levelData.CookingPhases.Count > 0 && (levelData.CookingPhases[0] is FishSlicePhaseData))
        {
            position = Camera.main.transform.position;
            phaseInstance = new GameObject(nameof(KettlePhase));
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
