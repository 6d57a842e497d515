using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// One phase of a level's list: GameCycle prepares it with the level, executes it, and moves on
/// when the phase calls CompletePhase.
/// </summary>
public abstract class GamePhase : SerializedScriptableObject
{
    [SerializeField] private List<PhaseObject> phaseObjects = new List<PhaseObject>();

    public List<PhaseObject> PhaseObjects => phaseObjects;

    /// <summary>
    /// Set by GameCycle before Prepare; called once the phase is done.
    /// </summary>
    public Action Completed { get; set; }

    public virtual void Prepare(LevelData levelData)
    {
    }

    /// <summary>
    /// A phase with nothing of its own to run is done at once.
    /// </summary>
    public virtual void Execute()
    {
        CompletePhase();
    }

    public abstract void Clear();

    protected void CompletePhase()
    {
        Completed?.Invoke();
    }
}
