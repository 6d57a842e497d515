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
    public List<ExtrudedTube> allTubes = new List<ExtrudedTube>();
    public bool isPhysic;
    public bool isFlexible;
    /// <summary>
    /// The shape of the links laid now (the shape data's middle one until set), the Z stretch of a
    /// tube at each step, and the cap shown where a link is trimmed.
    /// </summary>
    public ExtruderShape extruderShape;
    public float ExtrudeSize = 1f;
    public GameObject endPrefab;
    /// <summary>
    /// How full the last stopped tube was, 0..1 (its links against the shape's cap).
    /// </summary>
    [HideInInspector]
    public float lastFitPosition;

    public float Fill => currentTube.chains.Count / (float)extruderShape.counts;

    /// <summary>
    /// Raised with the tube concerned; handlers receive an ExtrudedTube.
    /// </summary>
    public event ExtrudeTube OnEndExtrude;
    public event ExtrudeTube OnBeginExtrude;

    /// <summary>
    /// Starting begins a new tube at the extruder, under root; stopping leaves the current tube
    /// where it is and keeps how full it got.
    /// </summary>
    public void Extrude(Transform root, bool isActive)
    {
        if (isActive && !this.isActive)
        {
            if (extruderShape == null)
                extruderShape = shapeData.MiddleShape;
            currentTube = new GameObject("Tube").AddComponent<ExtrudedTube>();
            currentTube.transform.SetPositionAndRotation(transform.position, transform.rotation);
            currentTube.transform.SetParent(root, true);
            currentTube.isActitvePhysic = isPhysic;
            currentTube.isActitveFlexible = isFlexible;
            currentTube.stackType = StackType.Mine;
            currentTube.Prepare(this, shapeData);
            currentTube.isExtrude = true;
            allTubes.Add(currentTube);
            OnBeginExtrude?.Invoke(currentTube);
        }
        else if (!isActive && this.isActive)
        {
            lastFitPosition = Fill;
            OnEndExtrude?.Invoke(currentTube);
        }
        this.isActive = isActive;
        if (currentTube != null)
            currentTube.Extrude(isActive);
    }

    /// <summary>
    /// The tube being extruded follows the extruder.
    /// </summary>
    private void LateUpdate()
    {
        if (isActive)
            currentTube.transform.SetPositionAndRotation(transform.position, transform.rotation);
    }

    public delegate void ExtrudeTube(ExtrudedTube tube);
}
