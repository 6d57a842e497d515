using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An axis-aligned box between two corners; s holds the vertices of the walls made from it.
/// </summary>
public class Aabb
{
    public Vector3 Lowwer;
    public Vector3 Upper;
    public List<Vector3> s = new List<Vector3>();
    public List<Vector2> uv = new List<Vector2>();
}
