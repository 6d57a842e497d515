using UnityEngine;

[System.Serializable]
public class CutPhaseData : GamePhase
{
    [SerializeField] private bool _isSkip;

    public bool IsSkip => _isSkip;
    
    private GameObject phaseGameObject;
    private int position = 0;

    private CutPhase CutPhase => phaseGameObject.GetComponent<CutPhase>();

    /// <summary>
    /// The knife comes over the rolled roll; the phase completes once the cut roll has gone on.
    /// </summary>
    public override void Execute()
    {
        phaseGameObject.SetActive(true);
        CutPhase.OnComplete += CompletePhase;
        CutPhase.Launch(PlayerManager.Instance.playerRoll, IsSkip);
    }

    public override void Clear()
    {
        CutPhase.OnComplete -= CompletePhase;
        phaseGameObject.SetActive(false);
    }

    /// <summary>
    /// The cutting takes place in the level object of the roll just rolled.
    /// </summary>
    public override void Prepare(LevelData levelData)
    {
        phaseGameObject = PlayerManager.Instance.playerRoll.CurrentRollLevelObject.GetComponentInChildren<CutPhase>(true).gameObject;
    }
}
