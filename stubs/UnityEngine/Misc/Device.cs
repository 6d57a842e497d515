// Stand-in for Unity's device and editor helpers (Gizmos, QualitySettings, SystemInfo, Handheld, ColorUtility, AndroidJavaClass, UnityException): Gizmos draw nothing, Handheld records the vibrations, the device facts are fixed values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Handheld
    {
        /// <summary>Stand-in only: the stand-in time of every Vibrate call.</summary>
        public static readonly List<float> vibrations = new List<float>();
        static Handheld() => Engine.ResetAll += vibrations.Clear;
    }

    public static class ColorUtility
    {
        // #RGB, #RRGGBB, #RGBA, #RRGGBBAA, or a colour name.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            string s = htmlString?.Trim() ?? "";
            if (!s.StartsWith("#"))
            {
                // Only these eleven names are known here; Unity's parser also accepts other names,
                // such as lime, orange and navy.
                var named = new Dictionary<string, Color>
                {
                    ["red"] = Color.red, ["green"] = Color.green, ["blue"] = Color.blue, ["white"] = Color.white, ["black"] = Color.black,
                    ["yellow"] = Color.yellow, ["cyan"] = Color.cyan, ["magenta"] = Color.magenta, ["grey"] = Color.gray, ["gray"] = Color.gray, ["clear"] = Color.clear,
                };
                return named.TryGetValue(s.ToLowerInvariant(), out color);
            }
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4) s = string.Concat(Array.ConvertAll(s.ToCharArray(), ch => new string(ch, 2)));
            if (s.Length != 6 && s.Length != 8 || !uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v)) return false;
            if (s.Length == 6) v = (v << 8) | 0xFF;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    /// <summary>
    /// Empty here; Unity's class wraps a Java class found by name and offers calls to its static
    /// members.
    /// </summary>
    public class AndroidJavaClass
    {
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
}
