// Stand-in for Unity's Physics, RaycastHit, LayerMask and Collision: rays and overlaps test the colliders' world bounds; at each fixed step the bodies move and overlapping bounds send OnTrigger*/OnCollision* messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Vector3 barycentricCoordinate { get; set; }
        public int triangleIndex => -1;
        public Vector2 textureCoord => Vector2.zero;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct LayerMask
    {
        // The project's layers: Unity's built-in ones and the ones the game names.
        private static readonly string[] layers = new string[32];
        static LayerMask()
        {
            layers[0] = "Default"; layers[1] = "TransparentFX"; layers[2] = "Ignore Raycast"; layers[4] = "Water"; layers[5] = "UI";
            string[] game = { "PlaneForm", "WokPlates", "Roll", "RollSlice" };
            for (int i = 0; i < game.Length; i++) layers[8 + i] = game[i];
        }

        private int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? layers[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
        public float separation { get; internal set; }
    }

    public class Collision
    {
        internal ContactPoint[] contactPoints = new ContactPoint[0];
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public ContactPoint[] contacts => contactPoints;
        public int contactCount => contactPoints.Length;
        public ContactPoint GetContact(int index) => contactPoints[index];
        public int GetContacts(ContactPoint[] contacts) { int n = Math.Min(contacts.Length, contactPoints.Length); Array.Copy(contactPoints, contacts, n); return n; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesHitBackfaces { get; set; }
        public static bool autoSimulation { get; set; } = true;
        public static bool autoSyncTransforms { get; set; }
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static float bounceThreshold { get; set; } = 2f;
        public static float sleepThreshold { get; set; } = 0.005f;
        public static int defaultSolverIterations { get; set; } = 6;

        private static bool hooked;
        private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        private static readonly bool[,] ignoredLayers = new bool[32, 32];
        private static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.OnFixedStep += () => { if (autoSimulation) Simulate(Time.fixedDeltaTime); };
            Engine.ResetAll += () => { touching.Clear(); ignored.Clear(); Array.Clear(ignoredLayers, 0, ignoredLayers.Length); gravity = new Vector3(0f, -9.81f, 0f); };
        }

        private static IEnumerable<Collider> Colliders() => Engine.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.Active);

        private static bool Wanted(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (!c.isTrigger) return true;
            return q == QueryTriggerInteraction.Collide || q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers;
        }

        internal static bool HitCollider(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            if (!c.Active) return false;
            Bounds b = c.WorldBounds();
            if (!b.IntersectRay(ray, out float d) || d < 0f || d > maxDistance) return false;
            Vector3 p = ray.GetPoint(d);
            // The normal is the face of the box the ray went in by.
            Vector3 rel = p - b.center, e = b.extents, n = Vector3.zero;
            float best = -1f;
            for (int i = 0; i < 3; i++)
            {
                float f = e[i] > 0f ? Mathf.Abs(rel[i]) / e[i] : 1f;
                if (f > best) { best = f; n = Vector3.zero; n[i] = Mathf.Sign(rel[i]); }
            }
            hit = new RaycastHit { collider = c, point = p, normal = n, distance = d };
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if (Wanted(c, layerMask, queryTriggerInteraction) && HitCollider(c, ray, maxDistance, out RaycastHit h)) hits.Add(h);
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => RaycastAll(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            int n = Math.Min(all.Length, results.Length);
            Array.Copy(all, results, n);
            return n;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = all.Length > 0 ? all[0] : default;
            return all.Length > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray, out _, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
            => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Linecast(start, end, out _, layerMask);

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
            {
                if (!Wanted(c, layerMask, queryTriggerInteraction)) continue;
                Bounds b = c.WorldBounds();
                b.Expand(2f * radius);
                if (!b.IntersectRay(ray, out float d) || d < 0f || d > maxDistance) continue;
                Vector3 center = ray.GetPoint(d);
                Vector3 p = c.WorldBounds().ClosestPoint(center);
                hits.Add(new RaycastHit { collider = c, point = p, normal = (center - p).normalized, distance = d });
            }
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Count > 0;
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => SphereCast(new Ray(origin, direction), radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Colliders().Where(c => Wanted(c, layerMask, queryTriggerInteraction) && c.WorldBounds().SqrDistance(position) <= radius * radius).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Collider[] all = OverlapSphere(position, radius, layerMask, queryTriggerInteraction);
            int n = Math.Min(all.Length, results.Length);
            Array.Copy(all, results, n);
            return n;
        }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Quaternion q = orientation == default ? Quaternion.identity : orientation;
            Bounds box = BoundsMath.Transform(Matrix4x4.TRS(center, q, Vector3.one), new Bounds(Vector3.zero, halfExtents * 2f));
            return Colliders().Where(c => Wanted(c, layerMask, queryTriggerInteraction) && c.WorldBounds().Intersects(box)).ToArray();
        }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => OverlapBox(center, halfExtents, orientation, layerMask, queryTriggerInteraction).Length > 0;

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) => ignored.Contains((collider1, collider2));
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignoredLayers[layer1, layer2] = ignore; ignoredLayers[layer2, layer1] = ignore; }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers[layer1, layer2];
        public static void SyncTransforms() { }

        /// <summary>One physics step: bodies move, then pairs of overlapping bounds where one is a trigger or has a Rigidbody get their messages.</summary>
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Engine.FindObjects(typeof(Rigidbody), false).Cast<Rigidbody>().ToArray()) rb.Integrate(step);

            Collider[] all = Colliders().ToArray();
            var boxes = all.ToDictionary(c => c, c => c.WorldBounds());
            var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Length; i++)
            {
                Collider a = all[i];
                bool aMoves = a.isTrigger || bodies[a] != null;
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider b = all[j];
                    if (!aMoves && !b.isTrigger && bodies[b] == null) continue;
                    if (a.gameObject == b.gameObject || bodies[a] != null && bodies[a] == bodies[b]) continue;
                    if (ignored.Contains((a, b)) || ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (!boxes[a].Intersects(boxes[b])) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !(bodies[a] != null && !bodies[a].isKinematic || bodies[b] != null && !bodies[b].isKinematic)) continue;
                    if (!trigger && (bodies[a] != null && !bodies[a].detectCollisions || bodies[b] != null && !bodies[b].detectCollisions)) continue;
                    now[Key(a, b)] = trigger;
                }
            }
            Dictionary<(Collider, Collider), bool> before = touching;
            touching = now;
            foreach (var pair in now)
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter", boxes);
            foreach (var pair in before)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1 && pair.Key.Item2 && pair.Key.Item1.gameObject.activeInHierarchy && pair.Key.Item2.gameObject.activeInHierarchy)
                    Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit", null);
        }

        private static (Collider, Collider) Key(Collider a, Collider b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        private static void Send(Collider a, Collider b, bool trigger, string phase, Dictionary<Collider, Bounds> boxes)
        {
            if (trigger)
            {
                Deliver(a, "OnTrigger" + phase, b);
                Deliver(b, "OnTrigger" + phase, a);
                return;
            }
            Deliver(a, "OnCollision" + phase, MakeCollision(a, b, boxes));
            Deliver(b, "OnCollision" + phase, MakeCollision(b, a, boxes));
        }

        // The message goes to the collider's object and, when the body sits higher up, to the body's object too.
        private static void Deliver(Collider target, string message, object arg)
        {
            if (!target) return;
            Engine.SendToObject(target.gameObject, message, arg);
            Rigidbody rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) Engine.SendToObject(rb.gameObject, message, arg);
        }

        private static Collision MakeCollision(Collider self, Collider other, Dictionary<Collider, Bounds> boxes)
        {
            Vector3 vSelf = self.attachedRigidbody?.velocity ?? Vector3.zero, vOther = other.attachedRigidbody?.velocity ?? Vector3.zero;
            var c = new Collision { collider = other, relativeVelocity = vOther - vSelf };
            if (boxes != null)
            {
                Bounds mine = boxes[self], theirs = boxes[other];
                Vector3 point = theirs.ClosestPoint(mine.center);
                Vector3 normal = (mine.center - theirs.center).normalized;
                c.contactPoints = new[] { new ContactPoint { point = point, normal = normal, thisCollider = self, otherCollider = other } };
            }
            return c;
        }
    }
}
