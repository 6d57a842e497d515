using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An axis-aligned box between two corners, with the vertices and uvs of the walls made from it.
/// </summary>
public class Aabb
{
    public Vector3 Lower;
    public Vector3 Upper;
    public List<Vector3> vertices = new List<Vector3>();
    public List<Vector2> uv = new List<Vector2>();
}
