// Stand-in for Lean Pool's LeanPool: Spawn reuses a despawned clone or instantiates one; Despawn (now or after a delay) deactivates it for reuse.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lean.Pool
{
    /// <summary>
    /// Keeps a stack of inactive clones for each source prefab: Spawn pops one or instantiates a
    /// new one, Despawn deactivates a clone and pushes it back, and delayed despawns wait in a list
    /// checked every frame.
    /// </summary>
    public static class LeanPool
    {
        private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
        private static readonly List<(GameObject clone, float time)> later = new List<(GameObject, float)>();

        static LeanPool()
        {
            Engine.OnFrame += () =>
            {
                foreach (var d in later.Where(d => d.time <= Time.time).ToArray()) { later.Remove(d); Despawn(d.clone); }
            };
            Engine.ResetAll += () => { pools.Clear(); prefabOf.Clear(); later.Clear(); };
        }

        /// <summary>
        /// worldPositionStays is ignored here, and unlike Lean Pool, no IPoolable OnSpawn or
        /// OnDespawn callbacks are run.
        /// </summary>
        public static T Spawn<T>(T prefab, Transform parent = null, bool worldPositionStays = false) where T : Object
        {
            GameObject source = Source(prefab);
            return source == null ? null : Spawn(prefab, source.transform.position, source.transform.rotation, parent);
        }

        public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
        {
            GameObject source = Source(prefab);
            if (source == null) return null;
            GameObject clone = null;
            if (pools.TryGetValue(source, out var pool))
                while (pool.Count > 0 && clone == null) clone = pool.Pop();
            if (clone == null)
            {
                clone = Object.Instantiate(source, position, rotation, parent);
                prefabOf[clone] = source;
            }
            else
            {
                clone.transform.SetParent(parent, false);
                clone.transform.position = position;
                clone.transform.rotation = rotation;
                clone.SetActive(true);
            }
            return prefab is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(prefab.GetType());
        }

        public static void Despawn(Component clone, float delay = 0f)
        {
            if (clone != null) Despawn(clone.gameObject, delay);
        }

        public static void Despawn(GameObject clone, float delay = 0f)
        {
            if (clone == null) return;
            if (delay > 0f) { later.Add((clone, Time.time + delay)); return; }
            if (!prefabOf.TryGetValue(clone, out var source)) { Object.Destroy(clone); return; }
            if (!clone.activeSelf && pools.TryGetValue(source, out var p) && p.Contains(clone)) return;
            clone.SetActive(false);
            if (!pools.TryGetValue(source, out var pool)) pools[source] = pool = new Stack<GameObject>();
            pool.Push(clone);
        }

        public static void DespawnAll()
        {
            foreach (var clone in prefabOf.Keys.Where(c => c != null && c.activeSelf).ToArray()) Despawn(clone);
        }

        private static GameObject Source(Object prefab) => prefab is GameObject go ? go : (prefab as Component)?.gameObject;
    }
}
