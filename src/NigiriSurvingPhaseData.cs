/*
 * Wraps a NigiriSurvingPhase for the phase sequence. Prepare remembers the serialized phase as
 * prefab and replaces the field with a fresh instance; Execute hands it the shape data and
 * launches it, and its OnComplete drives CompletePhase.
 */
using UnityEngine;


public class NigiriSurvingPhaseData : GamePhase
{
    [SerializeField] NigiriSurvingPhase nigiriSliceSurvingPhase;
    [SerializeField] ExtruderShapeData fishShapeData;
    NigiriSurvingPhase prefab;

    public OrderPhaseType PhaseType
        => OrderPhaseType.Serving;
    
    public override void Clear()
    {
        if (nigiriSliceSurvingPhase is not null)
        {
            Destroy(nigiriSliceSurvingPhase.gameObject);
            // Restoring the remembered original lets the next Prepare instantiate a fresh copy.
            nigiriSliceSurvingPhase = prefab;
        }
    }

    public override void Execute()
    {
        if (nigiriSliceSurvingPhase is not null)
        {
            nigiriSliceSurvingPhase.fishShapeData = fishShapeData;

            nigiriSliceSurvingPhase.Launch();
        }
    }

    public override void Prepare(LevelData levelData)
    {
        if (nigiriSliceSurvingPhase is not null)
        {
            prefab ??= nigiriSliceSurvingPhase;
            nigiriSliceSurvingPhase =
                Instantiate(nigiriSliceSurvingPhase,Vector3.zero,Quaternion.identity);

            nigiriSliceSurvingPhase.Prepare();
            nigiriSliceSurvingPhase.OnComplete += CompletePhase;
        }
    }
}
