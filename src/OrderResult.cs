/// <summary>
/// The result borders below which the customer shows a bad or the default emotion.
/// </summary>
public static class OrderResult
{
    public static float badEmotionBorder = 50f;
    public static float defaultEmotionBorder = 75f;
}
