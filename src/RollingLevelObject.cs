using UnityEngine;

/// <summary>
/// A level of the rolling phase: where the roll starts, how it is turned, its two gates and the
/// storage it starts on; its roll and multiplier come from its RollingPhase.
/// </summary>
public class RollingLevelObject : LevelObject
{
    [SerializeField] private Transform rollStart;
    [SerializeField] private Vector3 initialRotation;
    [SerializeField] private RollGateChanger rightRollGate;
    [SerializeField] private RollGateChanger leftRollGate;
    [SerializeField] private RollStorage startRollingStorage;

    public PlayerRoll _playerRoll => GetComponentInChildren<Phases.Rolling.RollingPhase>().PlayerRoll;
    public XSystem XSystem => GetComponentInChildren<Phases.Rolling.RollingPhase>().XSystem;
    public Transform RollStart => rollStart;
    public Quaternion InitialRotation => Quaternion.Euler(initialRotation);
    public RollGateChanger RightRollGate => rightRollGate;
    public RollGateChanger LeftRollGate => leftRollGate;
    public RollStorage StartRollingStorage => startRollingStorage;
}
