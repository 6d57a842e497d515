using UnityEngine;

/// <summary>
/// The kitchen's machines: the upgradeable machine the current phase uses, kept until the phase is
/// done.
/// </summary>
public class MachineMap : MonoBehaviour
{
    public static MachineMap instance;

    private UpgradeableMachine cachUpgradeableMachine;

    /// <summary>
    /// Read from the kitchen again once a done phase has cleared it.
    /// </summary>
    public UpgradeableMachine CachUpgradeableMachine
    {
        get => cachUpgradeableMachine != null ? cachUpgradeableMachine : cachUpgradeableMachine = GetComponentInChildren<UpgradeableMachine>();
        set => cachUpgradeableMachine = value;
    }

    private void Awake()
    {
        instance = this;
    }
}
