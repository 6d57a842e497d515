using UnityEngine;

public static class EffectHolderHelper
{
    /// <summary>
    /// A camera shake: the offsets it moves through, how long and strong it is, its speed and
    /// vibrato.
    /// </summary>
    public class EffectHolder
    {
        public Vector3[] targetOffset;
        public float duration;
        public float simulationSpeed;
        public float strength;
        public int vib;
    }
}
