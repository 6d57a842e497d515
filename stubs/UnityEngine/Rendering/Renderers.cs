// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, LineRenderer, TrailRenderer), MeshFilter and Light: they hold values; bounds come from the mesh or sprite and the transform.
using System;
using System.Linq;

namespace UnityEngine
{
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

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity's isVisible is true only while some camera renders the object; here it is true
        /// whenever the renderer is enabled and its object is active in the hierarchy.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set { _materials = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone(); _materials[0] = value; instanced = false; }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); instanced = false; }
        }
        // As in Unity, reading material(s) gives this renderer its own copies from then on.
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

        private readonly MaterialPropertyBlock propertyBlock = new MaterialPropertyBlock();
        public void SetPropertyBlock(MaterialPropertyBlock properties) => propertyBlock.CopyFrom(properties);

        internal virtual Bounds LocalBounds() => default;
        public virtual Bounds bounds => BoundsMath.Transform(transform.localToWorldMatrix, LocalBounds());
    }

    public class MeshRenderer : Renderer
    {
        internal override Bounds LocalBounds() => GetComponent<MeshFilter>()?.sharedMesh?.bounds ?? default;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds LocalBounds() => sharedMesh?.bounds ?? default;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Bounds LocalBounds() => sprite?.bounds ?? default;
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[0];
        public bool useWorldSpace { get; set; } = true;
        public override Bounds bounds
        {
            get
            {
                Vector3 World(Vector3 p) => useWorldSpace ? p : transform.TransformPoint(p);
                var b = new Bounds(positions.Length > 0 ? World(positions[0]) : transform.position, Vector3.zero);
                foreach (var p in positions) b.Encapsulate(World(p));
                return b;
            }
        }
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        /// <summary>
        /// This stub holds no trail points, so Clear does nothing, unlike Unity, which removes the
        /// trail's points.
        /// </summary>
        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        private Mesh _mesh;
        private bool instanced;
        public Mesh sharedMesh { get => _mesh; set { _mesh = value; instanced = false; } }
        // As in Unity, reading mesh gives this filter its own copy from then on.
        public Mesh mesh
        {
            get
            {
                if (!instanced) { _mesh = _mesh == null ? new Mesh() : _mesh.Copy(); instanced = true; }
                return _mesh;
            }
            set { _mesh = value; instanced = true; }
        }
    }

    public class Light : Behaviour
    {
    }
}
