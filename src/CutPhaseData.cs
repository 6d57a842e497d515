using UnityEngine;

[System.Serializable]
public class CutPhaseData : GamePhase
{
    [SerializeField] private bool _isSkip;

    public bool IsSkip => _isSkip;
    
    private GameObject phaseGameObject;
    private int position = 0;

    public override void Execute()
    {

    }

    public override void Clear()
    {

    }

    public override void Prepare(LevelData levelData)
    {
        
    }
}
