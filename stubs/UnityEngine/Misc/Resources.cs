// Stand-in for Unity's Resources and TextAsset: Load returns what the start registered under the path; a TextAsset nobody registered is read from src/Resources/<path>.(txt|json|bytes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;
        /// <summary>Stand-in only: a binary asset, as a .bytes file gives.</summary>
        public TextAsset(byte[] bytes) => data = (byte[])bytes.Clone();
        public string text => data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? Encoding.UTF8.GetString(data, 3, data.Length - 3) : Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Stand-in only: registers an asset (prefab, ScriptableObject, material, TextAsset...) under its Resources path, without extension.</summary>
        public static void Register(string path, Object asset)
        {
            assets[Clean(path)] = asset;
            if (asset != null && (asset.name == null || asset.name == asset.GetType().Name)) asset.name = Path.GetFileName(Clean(path));
        }

        private static string Clean(string path) => path.Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        private static Object Load(string path, Type systemTypeInstance)
        {
            path = Clean(path);
            if (assets.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o)) return o;
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                TextAsset t = ReadFile(path);
                if (t != null) { assets[path] = t; return t; }
            }
            return null;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
            => Engine.FindObjects(typeof(T), true).Cast<T>().Concat(assets.Values.OfType<T>()).Distinct().ToArray();
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation(() => { });
            while (!op.Tick()) { }
            return op;
        }

        // The data that ships with the game: src/Resources/<path> found by walking up from the program's folder.
        private static TextAsset ReadFile(string path)
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string src = Path.Combine(dir.FullName, "src");
                if (!Directory.Exists(src)) continue;
                foreach (string ext in new[] { ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(src, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
                return null;
            }
            return null;
        }
    }
}
