using System.Collections.Generic;
using UnityEngine;

namespace TalreLin.Tycoon
{
    /// <summary>
    /// Reads the triangles of a source mesh one by one and merges chosen triangles into a new mesh.
    /// </summary>
    public class MarchingTrisManager
    {
        public static MarchingTrisManager I { get; } = new MarchingTrisManager();

        public Mesh Source { get; set; }

        /// <summary>The three vertices of the triangle that starts at index i3 of the triangle list.</summary>
        public Vertex[] GetTriangle(int i3)
        {
            int[] triangles = Source.triangles;
            Vector3[] vertices = Source.vertices;
            var triangle = new Vertex[3];
            for (int k = 0; k < 3; k++)
            {
                triangle[k] = new Vertex { Index = triangles[i3 + k], LocalScalePoint = vertices[triangles[i3 + k]] };
            }
            return triangle;
        }

        /// <summary>A mesh of the given source triangles, holding only the vertices they use.</summary>
        public Mesh MergeTrianglesToMesh(List<int> triangleIndices)
        {
            Vector3[] source = Source.vertices;
            var map = new Dictionary<int, int>();
            var vertices = new List<Vector3>();
            var triangles = new int[triangleIndices.Count];
            for (int i = 0; i < triangleIndices.Count; i++)
            {
                if (!map.TryGetValue(triangleIndices[i], out int index))
                {
                    index = map[triangleIndices[i]] = vertices.Count;
                    vertices.Add(source[triangleIndices[i]]);
                }
                triangles[i] = index;
            }
            var mesh = new Mesh { vertices = vertices.ToArray(), triangles = triangles };
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
            return mesh;
        }

        public struct Vertex
        {
            public int Index;
            public Vector3 LocalScalePoint;
        }
    }
}
