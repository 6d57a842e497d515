using UnityEngine;

/// <summary>
/// A food that AssetData finds by its prefab.
/// </summary>
[System.Serializable]
public class PlateColors
{
    public GameObject food;
}
