using UnityEngine;

public static class DotweenUtil
{
    /// <summary>
    /// Brings a value back within ±max, by the damp share of the way (1 clamps at once).
    /// </summary>
    public static void DampClamp(ref float value, float max, float damp)
    {
        value = Mathf.Lerp(value, Mathf.Clamp(value, -max, max), damp);
    }
}
