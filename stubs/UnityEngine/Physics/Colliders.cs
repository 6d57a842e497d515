// Stand-in for Unity's colliders, PhysicMaterial and joints: a collider is its world bounds (from its size, centre and transform); joints only hold their settings.
namespace UnityEngine
{
    public enum ConfigurableJointMotion { Locked, Limited, Free }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public Collider() => Physics.Hook();

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => transform.GetComponentInParent<Rigidbody>(true);
        internal bool Active => enabled && !destroyed && gameObject.activeInHierarchy;

        internal virtual Bounds WorldBounds() => new Bounds(transform.position, Vector3.zero);
        public Bounds bounds => Active ? WorldBounds() : default;
        /// <summary>
        /// Unlike Unity, which finds the nearest point on the collider's actual shape, this uses
        /// the world bounding box, so for spheres, capsules, meshes and rotated boxes the point can
        /// lie off the surface.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) => WorldBounds().ClosestPoint(position);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds WorldBounds() => BoundsMath.Transform(transform.localToWorldMatrix, new Bounds(center, size));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        /// <summary>The axis of the height: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;
        internal override Bounds WorldBounds()
        {
            Vector3 size = Vector3.one * (2f * radius);
            size[direction] = Mathf.Max(height, 2f * radius);
            return BoundsMath.Transform(transform.localToWorldMatrix, new Bounds(center, size));
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        internal override Bounds WorldBounds() => sharedMesh == null ? base.WorldBounds() : BoundsMath.Transform(transform.localToWorldMatrix, sharedMesh.bounds);
    }

    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }

    public struct SoftJointLimitSpring
    {
        public float spring { get; set; }
        public float damper { get; set; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class ConfigurableJoint : Joint
    {
        public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularYMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularZMotion { get; set; } = ConfigurableJointMotion.Free;
        public SoftJointLimit linearLimit { get; set; }
        public SoftJointLimitSpring linearLimitSpring { get; set; }
        public SoftJointLimitSpring angularXLimitSpring { get; set; }
        public SoftJointLimitSpring angularYZLimitSpring { get; set; }
    }
}
