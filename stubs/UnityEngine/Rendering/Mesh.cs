// Stand-in for Unity's Mesh: vertex and index arrays held in memory, with bounds and normals recalculated from them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private List<int[]> submeshes = new List<int[]> { new int[0] };
        private readonly Vector2[][] uvs = new Vector2[8][];

        private Vector3[] _normals = new Vector3[0];
        private Color[] _colors = new Color[0];
        public Bounds bounds { get; set; }
        public int vertexCount => _vertices.Length;

        public Vector3[] vertices
        {
            get => (Vector3[])_vertices.Clone();
            set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); }
        }
        public int[] triangles
        {
            get => submeshes.SelectMany(s => s).ToArray();
            // Unity recalculates the bounds whenever triangles are assigned, but this stub leaves
            // bounds as they are here.
            set => submeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() };
        }
        public Vector3[] normals { get => (Vector3[])_normals.Clone(); set => _normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Color[] colors { get => (Color[])_colors.Clone(); set => _colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])(uvs[0] ?? new Vector2[0]).Clone(); set => uvs[0] = (Vector2[])value?.Clone(); }
        public int subMeshCount
        {
            get => submeshes.Count;
            set { while (submeshes.Count < value) submeshes.Add(new int[0]); if (value > 0 && submeshes.Count > value) submeshes.RemoveRange(value, submeshes.Count - value); }
        }

        public void Clear()
        {
            _vertices = new Vector3[0]; _normals = new Vector3[0]; _colors = new Color[0];
            for (int i = 0; i < uvs.Length; i++) uvs[i] = null;
            submeshes = new List<int[]> { new int[0] };
            bounds = default;
        }
        /// <summary>
        /// This stub leaves the tangents unchanged and stores none, unlike Unity, which computes
        /// them from the vertices, normals and UVs.
        /// </summary>
        public void RecalculateTangents() { }

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void SetColors(List<Color> inColors) => _colors = inColors.ToArray();
        public void SetUVs(int channel, List<Vector2> inUVs) => uvs[channel] = inUVs.ToArray();
        public void SetTriangles(int[] inTriangles, int submesh, bool calculateBounds = true)
        {
            // Unity reports an error when the submesh index is not below subMeshCount, but this
            // stub grows the submesh list to fit the index.
            if (submesh >= subMeshCount) subMeshCount = submesh + 1;
            submeshes[submesh] = (int[])inTriangles.Clone();
            if (calculateBounds) RecalculateBounds();
        }
        public void SetTriangles(List<int> inTriangles, int submesh, bool calculateBounds = true) => SetTriangles(inTriangles.ToArray(), submesh, calculateBounds);

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = default; return; }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            var b = new Bounds();
            b.SetMinMax(min, max);
            bounds = b;
        }

        // Each vertex gets the average of the normals of the triangles around it, weighted by their area.
        public void RecalculateNormals()
        {
            var n = new Vector3[_vertices.Length];
            int[] tris = triangles;
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                Vector3 face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            _normals = n;
        }

        internal Mesh Copy()
        {
            var m = new Mesh { name = name + " Instance", _vertices = _vertices, submeshes = submeshes.ToList(), _normals = _normals, _colors = _colors, bounds = bounds };
            uvs.CopyTo(m.uvs, 0);
            return m;
        }
    }
}
