using UnityEngine;

public static class Utils
{
    /// <summary>
    /// The frame rate of the last frame, unaffected by the time scale.
    /// </summary>
    public static float FPS()
    {
        return 1f / Time.unscaledDeltaTime;
    }
}
