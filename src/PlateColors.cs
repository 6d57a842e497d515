using UnityEngine;

/// <summary>
/// The plate colours a food is served on.
/// </summary>
[System.Serializable]
public class PlateColors
{
    public GameObject food;
    public Color plateColor;
    public Color rimColor;
}
