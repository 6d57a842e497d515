// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer, TrailRenderer), MeshFilter and Light: they hold values; bounds come from the mesh or sprite and the transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }
    public enum LightType { Spot, Directional, Point, Area }
    public enum LightShadows { None, Hard, Soft }

    internal static class BoundsMath
    {
        /// <summary>The world axis-aligned box holding a local box moved by the matrix.</summary>
        internal static Bounds Transform(Matrix4x4 m, Bounds local)
        {
            Vector3 c = m.MultiplyPoint3x4(local.center), e = local.extents;
            var ext = new Vector3(
                Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
                Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
                Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
            return new Bounds(c, ext * 2f);
        }
    }

    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool instanced;
        private MaterialPropertyBlock block;

        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int rendererPriority { get; set; }

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set { if (_materials.Length == 0) _materials = new Material[1]; else _materials = (Material[])_materials.Clone(); _materials[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set => sharedMaterial = value;
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set => sharedMaterials = value;
        }
        private void Instance()
        {
            if (instanced) return;
            _materials = _materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
            instanced = true;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (properties == null) { block = null; return; }
            block = new MaterialPropertyBlock();
            block.CopyFrom(properties);
        }
        public void SetPropertyBlock(MaterialPropertyBlock properties, int materialIndex) => SetPropertyBlock(properties);
        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            if (block != null) dest.CopyFrom(block); else dest.Clear();
        }
        public void GetPropertyBlock(MaterialPropertyBlock dest, int materialIndex) => GetPropertyBlock(dest);
        public bool HasPropertyBlock() => block != null;

        internal virtual Bounds LocalBounds() => default;
        public Bounds localBounds => LocalBounds();
        public virtual Bounds bounds => BoundsMath.Transform(transform.localToWorldMatrix, LocalBounds());
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds LocalBounds()
        {
            MeshFilter f = GetComponent<MeshFilter>();
            return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : default;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private OwnedValues<int> blendShapes;
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public bool updateWhenOffscreen { get; set; }
        internal override Bounds LocalBounds() => sharedMesh != null ? sharedMesh.bounds : default;
        public void SetBlendShapeWeight(int index, float value) => OwnedValues<int>.For(this, ref blendShapes)[index] = value;
        public float GetBlendShapeWeight(int index) => OwnedValues<int>.For(this, ref blendShapes).TryGetValue(index, out var v) ? (float)v : 0f;
        public void BakeMesh(Mesh mesh)
        {
            if (sharedMesh == null) return;
            mesh.Clear();
            mesh.vertices = sharedMesh.vertices;
            mesh.triangles = sharedMesh.triangles;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public SpriteDrawMode drawMode { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteMaskInteraction maskInteraction { get; set; }
        internal override Bounds LocalBounds() => sprite != null ? sprite.bounds : default;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public bool loop { get; set; }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public AnimationCurve widthCurve { get; set; }
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; }
        public int numCapVertices { get; set; }
        public int numCornerVertices { get; set; }
        public int positionCount
        {
            get => positions.Length;
            set { var p = positions; Array.Resize(ref p, Math.Max(0, value)); positions = p; }
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] values) { positions = (Vector3[])values.Clone(); }
        public int GetPositions(Vector3[] values) { int n = Math.Min(values.Length, positions.Length); Array.Copy(positions, values, n); return n; }
        public override Bounds bounds
        {
            get
            {
                if (positions.Length == 0) return new Bounds(transform.position, Vector3.zero);
                var b = new Bounds(useWorldSpace ? positions[0] : transform.TransformPoint(positions[0]), Vector3.zero);
                foreach (var p in positions) b.Encapsulate(useWorldSpace ? p : transform.TransformPoint(p));
                return b;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public float widthMultiplier { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public Gradient colorGradient { get; set; }
        public float minVertexDistance { get; set; } = 0.1f;
        public bool autodestruct { get; set; }
        public int positionCount => 0;
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        private bool instanced;
        public Mesh sharedMesh { get => _mesh; set { _mesh = value; instanced = false; } }
        public Mesh mesh
        {
            get
            {
                if (_mesh == null) { _mesh = new Mesh(); instanced = true; }
                else if (!instanced) { var m = new Mesh { name = _mesh.name + " Instance" }; CopyMesh(_mesh, m); _mesh = m; instanced = true; }
                return _mesh;
            }
            set { _mesh = value; instanced = true; }
        }
        private static void CopyMesh(Mesh from, Mesh to)
        {
            to.vertices = from.vertices;
            to.subMeshCount = from.subMeshCount;
            for (int i = 0; i < from.subMeshCount; i++) to.SetTriangles(from.GetTriangles(i), i, false);
            to.normals = from.normals; to.tangents = from.tangents; to.colors = from.colors;
            to.uv = from.uv; to.uv2 = from.uv2; to.uv3 = from.uv3; to.uv4 = from.uv4;
            to.bounds = from.bounds;
        }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public float shadowStrength { get; set; } = 1f;
        public LightShadows shadows { get; set; }
        public int cullingMask { get; set; } = -1;
    }
}
