/*
 * Prepares the serving phase: it finds the scene's FishSliceSurvingPhase once, prepares and
 * launches it at once, then disables the component. Execute only enables it again; the coroutine
 * started by Launch runs on while the component is disabled.
 */
using UnityEngine;

public class FishSliceSurvingPhaseData : GamePhase
{
    private FishSliceSurvingPhase fishSliceSurvingPhase;

    private LevelData levelData;

    private int curentPosition;

    public override void Clear()
    {

    }

    public override void Execute()
    {
        fishSliceSurvingPhase.enabled = true;
    }

    public override void Prepare(LevelData levelData)
    {
        if (fishSliceSurvingPhase == null)
        {
            fishSliceSurvingPhase = Object.FindObjectOfType<FishSliceSurvingPhase>();
        }
        fishSliceSurvingPhase.Prepare();
        fishSliceSurvingPhase.Launch();
        // Level 7 with 5 positions gives 2.
        curentPosition = levelData.currentLevel % levelData.positions.Length;
        fishSliceSurvingPhase.enabled = false;
    }
}
