/*
 * Wraps a sprinkling phase as a game phase. Prepare checks the level's selected item, and Execute
 * creates the phase and listens for its static completion event. OnComplete then unsubscribes and
 * completes the phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class SprinklingPhaseData : GamePhase
{
  [SerializeField] private List<GameObject> commonSpice;
  [SerializeField] private GameObject specialRewardSpice;

  private SprinklingPhase phaseInstance;
  private bool isAvaliable = false;

  public override void Execute()
  {
    phaseInstance = SprinklingPhase.Create(commonSpice: commonSpice, specialRewardSpice: specialRewardSpice);
    SprinklingPhase.OnComplete += OnComplete;


    phaseInstance.Execute();
  }

  private void OnComplete()
  {
    SprinklingPhase.OnComplete -= OnComplete;
    CompletePhase();
  }

  public override void Clear()
  {
    if (phaseInstance != null)
      phaseInstance.Clear();
  }

  public override void Prepare(LevelData levelData)
  {
    // True if any keyword of any sub-item contains "Spice" but not "Harmful". A lone
    // "HarmfulSpice" gives false, and so do no sub-items at all.
    isAvaliable = levelData.ItemObjectSelectedData.SubItems.SelectMany(x => x.OtherKeywords).Any(x =>
    {
      var isSpicy = x.Contains("Spice");
      var isHarmful = x.Contains("Harmful");

      return (isSpicy && !isHarmful);
    });
  }
}
