namespace Nigiri
{
    /// <summary>
    /// The nigiri tuning values the console's "Nigiri" panel edits; shared by every nigiri.
    /// </summary>
    public static class NigiriFood
    {
        public static float lightSpeed;
        public static float normalSpeed;
        public static float step;
        public static float fixPoint;
        public static float forcePower;
    }
}
