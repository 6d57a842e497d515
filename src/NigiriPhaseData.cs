using UnityEngine;

public class NigiriPhaseData : GamePhase
{
    [SerializeField] GameObject level;
    
    [SerializeField] ExtruderShapeData _shapeData;

    NigiriPhase nigiriPhase;
    
    public ExtruderShapeData ShapeData => _shapeData;
    
    /// <summary>
    /// The world and its level go with the level.
    /// </summary>
    public override void Clear()
    {
        if (nigiriPhase != null)
        {
            Destroy(nigiriPhase.level.gameObject);
            Destroy(nigiriPhase.gameObject);
            nigiriPhase = null;
        }
    }

    /// <summary>
    /// Does nothing until Prepare has created the phase.
    /// </summary>
    public override void Execute()
    {
        if (nigiriPhase != null)
        {
            nigiriPhase.Launch();
        }
    }

    public override void Prepare(LevelData levelData)
    {
        // Runs once per play of the level; later calls keep the existing phase.
        if (nigiriPhase == null)
        {
            // The serialized level wins. levelData.level is used only when it is unset.
            level ??= levelData.level;
            
            GameObject world = 
                Instantiate(GameSettings.WorldPrefab,Vector3.zero,Quaternion.identity);
            
            nigiriPhase = world.GetComponent<NigiriPhase>();
            
            // Shape data is handed over before the phase prepares its level.
            nigiriPhase.SetupShapeData(_shapeData);
            
            nigiriPhase.Prepare(level);
            nigiriPhase.OnComplete += CompletePhase;
        }
    }
}
