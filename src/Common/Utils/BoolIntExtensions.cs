namespace Common.Utils
{
    /// <summary>
    /// A flag kept as an int: 0 is false, anything else true.
    /// </summary>
    public static class BoolIntExtensions
    {
        public static bool ToBool(this int value) => value != 0;

        public static int ToInt(this bool value) => value ? 1 : 0;
    }
}
