using UnityEngine;

namespace Phases.Rolling
{
    /// <summary>
    /// The rolled dish of a rolling level; its SlicingSystem holds the slices cut from it. It keeps
    /// where the roll starts, how it is turned, its two gates and the storage it starts on; its roll
    /// and multiplier come from its RollingPhase.
    /// </summary>
    public class RollingLevelObject : LevelObject
    {
        [SerializeField] private Transform rollStart;
        [SerializeField] private Vector3 initialRotation;
        [SerializeField] private RollGateChanger rightRollGate;
        [SerializeField] private RollGateChanger leftRollGate;
        [SerializeField] private RollStorage startRollingStorage;

        public PlayerRoll _playerRoll => GetComponentInChildren<RollingPhase>().PlayerRoll;
        public XSystem XSystem => GetComponentInChildren<RollingPhase>().XSystem;
        public Transform RollStart => rollStart;
        public Quaternion InitialRotation => Quaternion.Euler(initialRotation);
        public RollGateChanger RightRollGate => rightRollGate;
        public RollGateChanger LeftRollGate => leftRollGate;
        public RollStorage StartRollingStorage => startRollingStorage;
    }
}
