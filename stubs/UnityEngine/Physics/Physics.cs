// Stand-in for Unity's Physics, RaycastHit, LayerMask and Collision: rays test the colliders' world bounds; at each fixed step the bodies move and pairs of overlapping bounds get OnTrigger*/OnCollision* messages.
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
    }

    public struct LayerMask
    {
        // The project's layers: Unity's built-in ones and, from 8 on, the ones the game names.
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
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        private const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        private static bool hooked;
        private static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.OnFixedStep += () => Simulate(Time.fixedDeltaTime);
            Engine.ResetAll += () => { touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); };
        }

        private static Collider[] Colliders() => Engine.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.Active).ToArray();

        internal static bool Hit(Collider c, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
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

        /// <summary>
        /// Hits are sorted nearest first in this stub, while Unity's RaycastAll returns them in no
        /// particular order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && !(c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore) && Hit(c, ray, maxDistance, out RaycastHit h))
                    hits.Add(h);
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = all.FirstOrDefault();
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);

        // One physics step: the bodies move, then each pair of overlapping bounds where one is a trigger or has a Rigidbody gets its messages
        // (a collision needs a body that is not kinematic).
        private static void Simulate(float step)
        {
            foreach (Rigidbody rb in Engine.FindObjects(typeof(Rigidbody), false).Cast<Rigidbody>().ToArray()) rb.Integrate(step);

            Collider[] all = Colliders();
            var boxes = all.ToDictionary(c => c, c => c.WorldBounds());
            var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
            bool Dynamic(Collider c) => bodies[c] != null && !bodies[c].isKinematic;
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // A pair with a trigger goes on with no Rigidbody at all, so two static
                    // colliders where one is a trigger get OnTrigger messages, unlike Unity, which
                    // sends them only when one side has a Rigidbody.
                    if (!trigger && bodies[a] == null && bodies[b] == null) continue;
                    if (a.gameObject == b.gameObject || bodies[a] != null && bodies[a] == bodies[b]) continue;
                    if (!trigger && !Dynamic(a) && !Dynamic(b)) continue;
                    if (boxes[a].Intersects(boxes[b])) now[a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a)] = trigger;
                }
            Dictionary<(Collider, Collider), bool> before = touching;
            touching = now;
            foreach (var pair in now)
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter", boxes);
            foreach (var pair in before)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1 && pair.Key.Item2 && pair.Key.Item1.gameObject.activeInHierarchy && pair.Key.Item2.gameObject.activeInHierarchy)
                    Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit", null);
        }

        private static void Send(Collider a, Collider b, bool trigger, string phase, Dictionary<Collider, Bounds> boxes)
        {
            Deliver(a, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? b : (object)MakeCollision(a, b, boxes));
            Deliver(b, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? a : (object)MakeCollision(b, a, boxes));
        }

        // The message goes to the collider's object and, when its body sits higher up, to the body's object too.
        private static void Deliver(Collider target, string message, object arg)
        {
            if (!target) return;
            Engine.SendToObject(target.gameObject, message, arg);
            Rigidbody rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != target.gameObject) Engine.SendToObject(rb.gameObject, message, arg);
        }

        private static Collision MakeCollision(Collider self, Collider other, Dictionary<Collider, Bounds> boxes)
        {
            var c = new Collision { collider = other, contacts = new ContactPoint[0] };
            if (boxes != null)
            {
                Bounds mine = boxes[self], theirs = boxes[other];
                // Unlike Unity, which reports contacts on the real shapes, this gives a single
                // contact from the two boxes: the point on the other's box nearest this box's
                // centre, and a normal from the other's centre to this one's.
                c.contacts = new[] { new ContactPoint { point = theirs.ClosestPoint(mine.center), normal = (mine.center - theirs.center).normalized } };
            }
            return c;
        }
    }
}
