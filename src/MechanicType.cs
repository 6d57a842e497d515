/// <summary>
/// The kind of an upgradeable machine (MachineData.machineType).
/// </summary>
public enum MechanicType
{
    None,
    Noodles
}
