using UnityEngine;

/// <summary>
/// An upgradeable machine: its kind and the prefab of each of its levels.
/// </summary>
public class MachineData : ScriptableObject
{
    public int machineType;
    public GameObject[] levelPrefabs;
}
