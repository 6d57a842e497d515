using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component that produces tubes from the assigned shape asset and keeps the current one and all
/// made ones.
/// </summary>
public class Extruder : MonoBehaviour
{
    public ExtruderShapeData shapeData;
    private bool isActive;
    [HideInInspector]
    public ExtrudedTube currentTube;
    [HideInInspector]
    public List<ExtrudedTube> allTubes;
    public bool isPhysic;
    public bool isFlexible;

    /// <summary>
    /// Raised with the tube concerned; handlers receive an ExtrudedTube.
    /// </summary>
    public event ExtrudeTube OnEndExtrude;
    public event ExtrudeTube OnBeginExtrude;

    public void Extrude(Transform root, bool isActive)
    {
    }

    public delegate void ExtrudeTube(ExtrudedTube tube);
}
