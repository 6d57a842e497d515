// Stand-in for Unity's SceneManager: a scene is the builder that the start registered under its name (RegisterScene); loading runs it.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static Scene active;
        private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in only: the start registers what a scene holds, in build order.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name) => Load(Find(name));
        public static void LoadScene(int buildIndex) => Load(buildIndex);

        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(Find(name));
        public static AsyncOperation LoadSceneAsync(int buildIndex)
        {
            var op = new AsyncOperation(() => Load(buildIndex));
            loading.Add(op);
            return op;
        }

        private static int Find(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            // Unity logs this message as an error and loads nothing, and its LoadSceneAsync then
            // gives null; this stub throws an ArgumentException instead.
            if (i < 0) throw new ArgumentException($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        private static void Load(int index)
        {
            Engine.Unload();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            Time.levelLoadTime = Time.time;
            Engine.Build(scenes[index].build);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Frame()
        {
            foreach (var op in loading.ToArray())
                if (op.Tick()) loading.Remove(op);
        }

        internal static void ResetScenes()
        {
            loading.Clear();
            scenes.Clear();
            active = default;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action load;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal AsyncOperation(Action load) => this.load = load;

        internal bool Tick()
        {
            // Progress rises by 0.3 per Frame call, so the scene loads on the third call (0.3,
            // 0.6, 0.9), whereas Unity's progress follows the real loading; like Unity, it holds
            // at 0.9 while allowSceneActivation is false.
            progress = Mathf.Min(0.9f, progress + 0.3f);
            if (progress < 0.9f || !allowSceneActivation) return false;
            load();
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
            return true;
        }
    }
}
