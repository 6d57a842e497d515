using DG.Tweening;

/// <summary>
/// The game's balance values: the colour of the roll's moisture and how a good ingredient rolls up.
/// </summary>
public static class GameBalance
{
    public static string MoistureColorInHex = "#FFFFFF80";

    public static SpeedSettings GoodSpeed = new SpeedSettings { RollingTimeout = 0.5f, Ease = Ease.OutQuad };

    public class SpeedSettings
    {
        /// <summary>
        /// Seconds an ingredient takes to roll into the roll.
        /// </summary>
        public float RollingTimeout;
        public Ease Ease;
    }
}
