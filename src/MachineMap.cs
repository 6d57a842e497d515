using UnityEngine;

/// <summary>
/// The kitchen's machines: the upgradeable machine the current phase uses, kept until the phase is
/// done.
/// </summary>
public class MachineMap : MonoBehaviour
{
    public static MachineMap instance;

    public UpgradeableMachine CachUpgradeableMachine { get; set; }

    private void Awake()
    {
        instance = this;
        CachUpgradeableMachine = GetComponentInChildren<UpgradeableMachine>();
    }
}
