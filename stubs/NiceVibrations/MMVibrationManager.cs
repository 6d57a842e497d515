// Stand-in for Nice Vibrations' haptics manager: no device; each call is recorded (last call and counts) unless haptics are turned off.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Error, LightImpact, MediumImpact, HeavyImpact, SoftImpact, None }

    public static class MMVibrationManager
    {
        /// <summary>Stand-in only: the last haptic type played (None before any), and how many were played.</summary>
        public static HapticTypes LastHaptic = HapticTypes.None;
        public static float LastHapticTime;
        public static int HapticCount;
        /// <summary>Stand-in only: the last transient haptic's intensity and sharpness, and how many were played.</summary>
        public static float LastIntensity, LastSharpness;
        public static int TransientCount;
        /// <summary>Stand-in only: what IOSSupportsTaptic answers (the device).</summary>
        public static bool SupportsTaptic = true;
        public static bool HapticsActive { get; private set; } = true;

        static MMVibrationManager() { Engine.ResetAll += Reset; }

        /// <summary>Stand-in only: clears the records and turns haptics back on.</summary>
        public static void Reset()
        {
            LastHaptic = HapticTypes.None; LastHapticTime = 0f; HapticCount = 0; LastIntensity = LastSharpness = 0f; TransientCount = 0;
            SupportsTaptic = true; HapticsActive = true;
        }

        public static void SetHapticsActive(bool status) => HapticsActive = status;

        public static bool IOSSupportsTaptic() => SupportsTaptic;

        public static void Haptic(HapticTypes type, bool defaultToRegularVibrate = false, MonoBehaviour coroutineSupport = null)
        {
            if (!HapticsActive || type == HapticTypes.None) return;
            LastHaptic = type;
            LastHapticTime = Time.time;
            HapticCount++;
        }

        public static void TransientHaptic(float intensity, float sharpness, MonoBehaviour coroutineSupport = null) => TransientHaptic(intensity, sharpness, false, coroutineSupport);

        public static void TransientHaptic(float intensity, float sharpness, bool alsoRumble, MonoBehaviour coroutineSupport)
        {
            if (!HapticsActive) return;
            LastIntensity = intensity;
            LastHapticTime = Time.time;
            LastSharpness = sharpness;
            TransientCount++;
        }
    }
}
