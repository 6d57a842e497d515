/*
 * Sets up and starts the fish slicing phase. Prepare finds the scene's FishSlicePhase once,
 * prepares it with the level and knife prefabs and launches it, then disables it until Execute
 * enables it and launches its player. Clear hides the level.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
public class FishSlicePhaseData : GamePhase
{
    [SerializeField, Required]
    private GameObject level;

    [SerializeField]
    private GameObject knifePrefab;

    private LevelData levelData;
    private FishSlicePhase fishSlicePhase;

    private int currentPosition;

    public override void Clear()
    {
        fishSlicePhase.Level.gameObject.SetActive(false);
    }

    public override void Execute()
    {
        fishSlicePhase.enabled = true;
        fishSlicePhase.SlicePlayer.Launch(fishSlicePhase);
    }

    public override void Prepare(LevelData levelData)
    {
        if (fishSlicePhase == null)
        {
            fishSlicePhase = Object.FindObjectOfType<FishSlicePhase>();
        }
        fishSlicePhase.Prepare(level);
        fishSlicePhase.SetKnife(knifePrefab);
        fishSlicePhase.Launch();
        // Wraps the level number over the positions: level 7 with 5 positions gives 2; an empty
        // array makes the modulo throw.
        currentPosition = levelData.currentLevel % levelData.positions.Length;
        fishSlicePhase.enabled = false;
    }
}
