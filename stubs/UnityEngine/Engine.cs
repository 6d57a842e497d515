// Stand-in for Unity's player loop: Engine.Step() runs one frame (Start, FixedUpdate, Update, coroutines, plug-in updates, LateUpdate, end of frame, destroys).
// Engine.Build / BuildAsset, SceneManager.RegisterScene and Engine.Boot are the stand-in-only calls through which the start and the tests play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> awake = new List<Component>();
        private static readonly HashSet<Component> awakeSet = new HashSet<Component>();
        private static readonly List<Component> toStart = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly List<(Object obj, float time)> destroyLater = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static List<Component> deferred;
        private static bool booted;
        internal static bool buildingAsset;

        /// <summary>Called once a frame after the coroutines and before LateUpdate: where the plug-in stand-ins (tweens) advance.</summary>
        public static event Action OnFrame;
        /// <summary>Called at each fixed step after FixedUpdate: where the stand-in physics runs.</summary>
        public static event Action OnFixedStep;
        /// <summary>Exceptions thrown by the game's messages and coroutines; Unity logs them and goes on, and so does the stand-in.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        public static bool ThrowExceptions;

        /// <summary>Calls every [RuntimeInitializeOnLoadMethod] of the loaded assemblies once, as Unity does when the player starts.</summary>
        public static void Boot()
        {
            if (booted) return;
            booted = true;
            // All marked methods run together here, in assembly and type order; Unity runs each
            // one at the stage given by its RuntimeInitializeLoadType, after the scene loads by
            // default.
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft")))
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null) Guard(() => m.Invoke(null, null));
            }
        }

        /// <summary>Builds objects the way a scene or a prefab holds them: Awake and OnEnable run once the build returns, with the fields already set.</summary>
        public static void Build(Action build)
        {
            bool outer = deferred == null;
            if (outer) deferred = new List<Component>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    var list = deferred;
                    deferred = null;
                    foreach (var c in list) if (c.gameObject.activeInHierarchy) Wake(c);
                }
            }
        }

        /// <summary>Builds an asset (a prefab): its objects are outside the scene and get no messages; Instantiate makes scene copies of them.</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); } finally { buildingAsset = was; }
        }

        /// <summary>Runs frames until the condition holds or the count runs out; returns whether it held.</summary>
        public static bool StepUntil(Func<bool> condition, int maxFrames = 10000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Step();
            }
            return condition();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.timeAsDouble += Time.deltaTime;
            Time.unscaledTime += Time.frameStep;

            foreach (var c in toStart.ToArray())
            {
                if (c.destroyed) { toStart.Remove(c); continue; }
                if (c is Behaviour b && b.isActiveAndEnabled)
                {
                    toStart.Remove(c);
                    Send(c, "Start", null);
                }
            }

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Each("FixedUpdate");
                    Guard(() => OnFixedStep?.Invoke());
                    Resume(c => c.wait is WaitForFixedUpdate);
                }
                finally { Time.inFixedStep = false; }
            }

            Each("Update");
            Resume(c => c.Ready());
            Guard(() => OnFrame?.Invoke());
            Each("LateUpdate");
            Resume(c => c.wait is WaitForEndOfFrame);

            foreach (var d in destroyLater.Where(d => d.time <= Time.time).ToArray())
            {
                destroyLater.Remove(d);
                MarkForDestroy(d.obj);
            }
            foreach (var o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            SceneManagement.SceneManager.Frame();
        }

        /// <summary>Clears the scene, the time and the saved prefs: a fresh player, for the tests (Boot runs the load-time methods again).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyNow(go);
            objects.Clear(); awake.Clear(); awakeSet.Clear(); toStart.Clear(); coroutines.Clear();
            toDestroy.Clear(); destroyLater.Clear(); Exceptions.Clear();
            Time.timeAsDouble = Time.fixedTime = Time.unscaledTime = Time.levelLoadTime = 0f;
            Time.frameCount = 0; Time.timeScale = 1f;
            booted = false;
            PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.ResetScenes();
            ResetAll?.Invoke();
        }

        /// <summary>Plug-in stand-ins and static game state clear themselves here on Reset.</summary>
        public static event Action ResetAll;

        private static void Each(string message)
        {
            foreach (var c in awake.ToArray())
                if (!c.destroyed && c is Behaviour b && b.isActiveAndEnabled && !toStart.Contains(c)) Send(c, message, null);
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.Stop(); coroutines.Remove(c); continue; }
                if (ready(c)) c.Advance();
            }
        }

        internal static bool Guard(Action a)
        {
            try { a(); return true; }
            catch (Exception e)
            {
                if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
                if (ThrowExceptions) throw;
                Exceptions.Add(e);
                Debug.LogException(e);
                return false;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static void Send(object c, string message, object arg = null)
        {
            MethodInfo m = FindMethod(c.GetType(), message);
            if (m == null) return;
            Guard(() =>
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message that returns an IEnumerator starts a coroutine here, Update,
                // LateUpdate and FixedUpdate included; Unity refuses those as coroutines and
                // reports a script error.
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            });
        }

        /// <summary>Calls a message (OnTriggerEnter, OnMouseDown, ...) on every behaviour of the object, as the engine would.</summary>
        public static void SendToObject(GameObject go, string message, object arg = null)
        {
            // A disabled behaviour is skipped for every message here, but Unity sends trigger and
            // collision messages to disabled MonoBehaviours as well.
            foreach (var c in go.components.OfType<MonoBehaviour>().ToArray())
                if (c.isActiveAndEnabled) Send(c, message, arg);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> Objects() => objects.Where(g => !g.destroyed && !g.isAsset).ToArray();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var go in Objects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (deferred != null) deferred.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static bool IsAwake(Component c) => awakeSet.Contains(c);

        private static void Wake(Component c)
        {
            if (c.destroyed || c.gameObject.isAsset) return;
            if (awakeSet.Add(c))
            {
                awake.Add(c);
                if (c is MonoBehaviour) toStart.Add(c);
                Send(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isAsset || go.destroyed) return;
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                if (t.gameObject.activeInHierarchy != nowActive) continue;
                foreach (var c in t.gameObject.components.ToArray())
                {
                    if (deferred != null && deferred.Contains(c)) continue;
                    if (nowActive) Wake(c);
                    else if (c is Behaviour b && b.enabled && awakeSet.Contains(c))
                    {
                        Send(c, "OnDisable", null);
                        if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                    }
                }
            }
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.isAsset = asset;
        }

        internal static void MarkForDestroy(Object obj)
        {
            if (obj && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void DestroyLater(Object obj, float time) => destroyLater.Add((obj, time));

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (var c in go.components.ToArray()) DestroyComponent(c, active);
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform destroys its whole GameObject here; Unity does not allow
                // a Transform to be destroyed and logs an error instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (awakeSet.Contains(c))
            {
                if (active && c is Behaviour b && b.enabled) Send(c, "OnDisable", null);
                Send(c, "OnDestroy", null);
            }
            if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
            c.destroyed = true;
            awake.Remove(c); awakeSet.Remove(c); toStart.Remove(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            var c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            c.Advance();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToArray()) c.Stop();
        }

        internal static bool HasCoroutine(MonoBehaviour owner, Func<Coroutine, bool> which) => coroutines.Any(c => c.owner == owner && !c.done && which(c));

        internal static void Unload()
        {
            foreach (var go in Objects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3 position, Quaternion rotation, bool place = false)
        {
            if (original is ScriptableObject so) { var copy = so.Copy(); copy.name = so.name + "(Clone)"; return copy; }
            if (original is Mesh mesh) { var copy = mesh.Copy(); copy.name = mesh.name + "(Clone)"; return copy; }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            bool wasAsset = buildingAsset;
            buildingAsset = false;
            try
            {
                Build(() =>
                {
                    root = CloneTree(source, map);
                    root.name = source.name + "(Clone)";
                    foreach (var pair in map.ToArray())
                        if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
                    if (place) { root.transform.SetParent(parent, false); root.transform.position = position; root.transform.rotation = rotation; }
                    else root.transform.SetParent(parent, worldPositionStays);
                });
            }
            finally { buildingAsset = wasAsset; }
            return original is GameObject ? root : (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.tag = source.tag; go.layer = source.layer;
            go.SetActiveRaw(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            source.transform.CopyTo(go.transform);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                // Every field is copied here, private and non-serialized ones included, and Remap
                // then walks all of them; Unity's Instantiate copies only serialized fields and
                // leaves the others at their initial values.
                var copy = c.ShallowCopy();
                copy.Attach(go);
                go.components.Add(copy);
                map[c] = copy;
                Added(copy);
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        private static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(target, CloneValue(f.GetValue(target), f.FieldType, map));
                }
        }

        private static object CloneValue(object value, Type declared, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Delegate) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), type.GetElementType(), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                if (typeof(Delegate).IsAssignableFrom(type.GetGenericArguments()[0])) return list;
                foreach (var item in (IList)value) list.Add(CloneValue(item, type.GetGenericArguments()[0], map));
                return list;
            }
            if (type.IsValueType && type.Namespace != "UnityEngine" || type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && !(value is IEnumerable))
            {
                object copy = type.IsValueType ? value : MemberwiseCopy(value);
                if (!type.IsValueType) map[value] = copy;
                Remap(copy, map);
                return copy;
            }
            return value;
        }

        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        private static object MemberwiseCopy(object o) => memberwiseClone.Invoke(o, null);
        internal static T ShallowCopy<T>(this T o) where T : class => (T)MemberwiseCopy(o);
    }
}
