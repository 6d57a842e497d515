// Stand-in for Unity's Time: a fixed frame step of 1/60 s, scaled by timeScale, advanced by Engine.Step;
// the time is kept as a double, as in Unity, so a wait lasts as many frames late in a session as early.
namespace UnityEngine
{
    public static class Time
    {
        public const float frameStep = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameStep * timeScale;
        public static float unscaledDeltaTime => frameStep;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time => (float)timeAsDouble;
        public static double timeAsDouble { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; internal set; }
        internal static float levelLoadTime;
        internal static bool inFixedStep;
    }
}
