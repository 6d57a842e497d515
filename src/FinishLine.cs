using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The finish of a level, placed in the level's prefab; finishLength is the level's length to it,
/// and its points mark the line.
/// </summary>
public class FinishLine : MonoBehaviour
{
    public float finishLength;

    public Vector3 Position => transform.position;

    /// <summary>
    /// World positions of the line's points, one per child.
    /// </summary>
    public List<Vector3> Lines { get; private set; } = new List<Vector3>();

    /// <summary>
    /// Puts the line and its points on the given layer and takes the points' positions.
    /// </summary>
    public void Prepare(int layer)
    {
        gameObject.layer = layer;
        Lines = new List<Vector3>();
        foreach (Transform point in transform)
        {
            point.gameObject.layer = layer;
            Lines.Add(point.position);
        }
    }
}
