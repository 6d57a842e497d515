// Stand-in for Unity's Rigidbody, Rigidbody2D and ConstantForce2D: the 3D body integrates its velocity and gravity simply at each fixed step when not kinematic (no contact pushes it); the 2D ones only hold their values.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1 }
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody : Component
    {
        public Rigidbody() => Physics.Hook();

        public Vector3 velocity { get; set; }
        public Vector3 linearVelocity { get => velocity; set => velocity = value; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public Vector3 position { get => transform.position; set => transform.position = value; }

        // Force and acceleration act over one fixed step; impulse and velocity change at once.
        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            float m = Mathf.Max(1e-6f, mass);
            switch (mode)
            {
                case ForceMode.Force: return amount / m * Time.fixedDeltaTime;
                case ForceMode.Acceleration: return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse: return amount / m;
                default: return amount;
            }
        }
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { if (!isKinematic) velocity += Change(force, mode); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            velocity += Change(force, mode);
            // The torque is divided by mass, not by an inertia tensor as in Unity.
            angularVelocity += Change(Vector3.Cross(position - transform.position, force), mode);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 dir = transform.position - explosionPosition;
            float d = dir.magnitude;
            if (explosionRadius > 0f && d > explosionRadius) return;
            dir = d > 0f ? dir / d : Vector3.up;
            // The upwards modifier is added to the direction's y, unlike Unity, which shifts the
            // explosion centre down by it.
            dir.y += upwardsModifier;
            AddForce(dir.normalized * explosionForce * (explosionRadius > 0f ? 1f - d / explosionRadius : 1f), mode);
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            transform.position += velocity * dt;
            Vector3 w = angularVelocity;
            if (w.sqrMagnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * transform.rotation;
        }
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += mode == ForceMode2D.Impulse ? torque / mass : torque / mass * Time.fixedDeltaTime;
        public void Sleep() => angularVelocity = 0f;
    }

    /// <summary>
    /// No force is applied, unlike Unity's ConstantForce2D.
    /// </summary>
    public class ConstantForce2D : Behaviour { }
}
