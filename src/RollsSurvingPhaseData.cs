/*
 * Wraps a RollsSurvingPhase for the phase sequence. Prepare stores the level data, spawns the
 * serving phase and completes this phase on its OnComplete. Execute falls back to the base
 * behaviour when there is neither a serving phase nor a current level mesh; otherwise it cancels
 * the knife cut and launches the serving.
 */
using Phases.Rolling;
using UnityEngine;

public class RollsSurvingPhaseData : GamePhase
{
    /// <summary>
    /// Rolls surving phase
    /// </summary>
    private RollsSurvingPhase _rollsSurvingPhase;

    [SerializeField] private RollsSurvingPhase _rollsSurvingPhasePrefab;

    public RollsSurvingPhase RollsSurvingPhase => _rollsSurvingPhase;

    /// <summary>
    /// The order is cleared only while a GameManager exists; the serving goes with its level.
    /// </summary>
    public override void Clear()
    {
        GameManager inst;

        if ((inst = GameManager.Instance) != null)
            inst.LevelData.RollOrder = null;
        Destroy(_rollsSurvingPhase.gameObject);
    }

    public override void Execute()
    {
        if (_rollsSurvingPhase == null && GameManager.Instance.CurrentLevelMesh == null)
        {
            base.Execute();
        }
        else
        {
            PlayerController.Instance.GetComponent<KnifeController>().CutRolleCancel();
            _rollsSurvingPhase.Launch();
        }

        // Restores normal game speed on both branches.
        Time.timeScale = 1.0f;
    }

    public override void Prepare(LevelData levelData)
    {
        GameManager.Instance.LevelData = levelData;
        _rollsSurvingPhase = Instantiate(_rollsSurvingPhasePrefab);
        _rollsSurvingPhase.OnComplete += CompletePhase;
    }
}
