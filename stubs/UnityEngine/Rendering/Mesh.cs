// Stand-in for Unity's Mesh: vertex and index arrays held in memory, with bounds and normals recalculated from them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private List<int[]> submeshes = new List<int[]> { new int[0] };
        private readonly Vector2[][] uvs = new Vector2[8][];

        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Color[] colors { get; set; } = new Color[0];
        public Bounds bounds { get; set; }
        public Rendering.IndexFormat indexFormat { get; set; }
        public bool isReadable => true;
        public int vertexCount => _vertices.Length;

        public Mesh() => name = "";

        public Vector3[] vertices
        {
            get => (Vector3[])_vertices.Clone();
            set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); }
        }
        public int[] triangles
        {
            get => submeshes.SelectMany(s => s).ToArray();
            set => submeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() };
        }
        public Vector2[] uv { get => GetUV(0); set => uvs[0] = value; }
        public Vector2[] uv2 { get => GetUV(1); set => uvs[1] = value; }
        public Vector2[] uv3 { get => GetUV(2); set => uvs[2] = value; }
        public Vector2[] uv4 { get => GetUV(3); set => uvs[3] = value; }
        public Color32[] colors32
        {
            get => colors.Select(c => (Color32)c).ToArray();
            set => colors = value?.Select(c => (Color)c).ToArray() ?? new Color[0];
        }
        public int subMeshCount
        {
            get => submeshes.Count;
            set { while (submeshes.Count < value) submeshes.Add(new int[0]); if (value > 0 && submeshes.Count > value) submeshes.RemoveRange(value, submeshes.Count - value); }
        }
        private Vector2[] GetUV(int channel) => uvs[channel] ?? new Vector2[0];

        public void Clear() => Clear(true);
        public void Clear(bool keepVertexLayout)
        {
            _vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; colors = new Color[0];
            for (int i = 0; i < uvs.Length; i++) uvs[i] = null;
            submeshes = new List<int[]> { new int[0] };
            bounds = default;
        }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLongerReadable) { }
        public void Optimize() { }
        public void RecalculateTangents() { }

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        public void SetVertices(Vector3[] inVertices) => vertices = inVertices;
        public void SetVertices(List<Vector3> inVertices, int start, int length) => vertices = inVertices.Skip(start).Take(length).ToArray();
        public void GetVertices(List<Vector3> result) { result.Clear(); result.AddRange(_vertices); }
        public void SetNormals(List<Vector3> inNormals) => normals = inNormals.ToArray();
        public void SetNormals(Vector3[] inNormals) => normals = (Vector3[])inNormals.Clone();
        public void GetNormals(List<Vector3> result) { result.Clear(); result.AddRange(normals); }
        public void SetTangents(List<Vector4> inTangents) => tangents = inTangents.ToArray();
        public void SetColors(List<Color> inColors) => colors = inColors.ToArray();
        public void SetColors(Color[] inColors) => colors = (Color[])inColors.Clone();
        public void SetColors(List<Color32> inColors) => colors32 = inColors.ToArray();
        public void SetUVs(int channel, List<Vector2> inUVs) => uvs[channel] = inUVs.ToArray();
        public void SetUVs(int channel, Vector2[] inUVs) => uvs[channel] = (Vector2[])inUVs.Clone();
        public void SetUVs(int channel, List<Vector3> inUVs) => uvs[channel] = inUVs.Select(v => (Vector2)v).ToArray();
        public void SetUVs(int channel, List<Vector4> inUVs) => uvs[channel] = inUVs.Select(v => (Vector2)v).ToArray();
        public void GetUVs(int channel, List<Vector2> result) { result.Clear(); result.AddRange(GetUV(channel)); }

        public void SetTriangles(int[] inTriangles, int submesh, bool calculateBounds = true) => SetIndices(inTriangles, MeshTopology.Triangles, submesh, calculateBounds);
        public void SetTriangles(List<int> inTriangles, int submesh, bool calculateBounds = true) => SetIndices(inTriangles.ToArray(), MeshTopology.Triangles, submesh, calculateBounds);
        public void SetIndices(int[] indices, MeshTopology topology, int submesh, bool calculateBounds = true)
        {
            if (submesh >= subMeshCount) subMeshCount = submesh + 1;
            submeshes[submesh] = (int[])indices.Clone();
            if (calculateBounds) RecalculateBounds();
        }
        public void SetIndices(List<int> indices, MeshTopology topology, int submesh, bool calculateBounds = true) => SetIndices(indices.ToArray(), topology, submesh, calculateBounds);
        public int[] GetTriangles(int submesh) => (int[])submeshes[submesh].Clone();
        public int[] GetIndices(int submesh) => GetTriangles(submesh);
        public void GetTriangles(List<int> result, int submesh) { result.Clear(); result.AddRange(submeshes[submesh]); }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = default; return; }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (var v in _vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            var b = new Bounds();
            b.SetMinMax(min, max);
            bounds = b;
        }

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
            normals = n;
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            var verts = new List<Vector3>(); var tris = new List<int>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                verts.AddRange(ci.mesh._vertices.Select(v => useMatrices ? ci.transform.MultiplyPoint3x4(v) : v));
                tris.AddRange(ci.mesh.GetTriangles(Math.Min(ci.subMeshIndex, ci.mesh.subMeshCount - 1)).Select(t => t + offset));
            }
            Clear();
            vertices = verts.ToArray();
            triangles = tris.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}
