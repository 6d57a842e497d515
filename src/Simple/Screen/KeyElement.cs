namespace Simple.Screen
{
    /// <summary>
    /// One move of an animation: from Begin to End over Duration, started after BeginDelay.
    /// </summary>
    public class KeyElement
    {
        public AnimationSetting Begin;
        public AnimationSetting End;
        public float BeginDelay;
        public float Duration;
    }
}
