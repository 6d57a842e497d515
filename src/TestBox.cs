/*
 * An inspector button builds a test mesh from mirrored vertex pairs, red vertex colors and
 * triangles that join each pair to the one before; the sizes come from the four public fields.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class TestBox : MonoBehaviour
{
    public float height;
    public float x;
    public float z;
    public int resolution;

    List<Vector3> vertices = new List<Vector3>();
    List<Color> colors = new List<Color>();
    List<Vector2> uvs = new List<Vector2>();
    List<int> trianlges = new List<int>();

    Mesh mesh;

    MeshFilter meshFilter;

    [Button]
    public void Populate()
    {
        mesh = new Mesh();

        // Each step i adds a point at (x + i, height + x, z + i) and its mirror through the Y axis
        // at the same height. At i = 1 the vertex count is 4, giving triangles 0, 1, 2 and 1, 3,
        // 2.
        for (uint i = 0; i < resolution; ++i)
        {
            vertices.Add(new Vector3(x + i, height + x, z + i));
            vertices.Add(new Vector3(-(x + i), (height + x) , -(z + i)));
            colors.Add(Color.red);
            colors.Add(Color.red);
            // From the second step on, two triangles join this pair to the one before it.
            if (i > 0)
                trianlges.AddRange(new[] { vertices.Count - 4, vertices.Count - 3, vertices.Count - 2, vertices.Count - 3, vertices.Count - 1, vertices.Count - 2 });
        }

        mesh.Clear();
        mesh.SetVertices(vertices);
        mesh.SetColors(colors);
        mesh.SetTriangles(trianlges, 0);
    }

    public MeshFilter MeshFilter => meshFilter;
}
