using UnityEngine;

/// <summary>
/// A machine in the kitchen at one of its data's levels.
/// </summary>
public class UpgradeableMachine : MonoBehaviour
{
    public MachineData machineData;

    [SerializeField] private int currentLevel;

    public int CurrentLevel => currentLevel;
}
