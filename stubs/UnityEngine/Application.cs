// Stand-in for Unity's Application, Debug and PlayerPrefs: the player's facts, the log, and prefs kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string identifier { get; set; } = "com.example.cookinggame";
        public static string version { get; set; } = "1.0";
        public static bool isPlaying => true;
        /// <summary>Stand-in only: set by the start or a test while the game is out of focus.</summary>
        public static bool isFocused { get; set; } = true;
        public static string persistentDataPath => System.IO.Path.GetTempPath();
        /// <summary>Stand-in only: set by the start or a test to say whether the device is online.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        /// <summary>Stand-in only: every line the game logged; printing can be turned off.</summary>
        public static readonly List<string> lines = new List<string>();
        public static bool print = true;

        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("warning: ", message);
        public static void LogError(object message) => Write("error: ", message);
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write("error: ", string.Format(format, args));
        public static void LogException(Exception e) => Write("exception: ", e);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }

        private static void Write(string kind, object message)
        {
            string line = kind + message;
            lines.Add(line);
            if (print) Console.WriteLine("  [log] " + line);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        public static void Save() { }
    }
}
