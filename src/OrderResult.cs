/// <summary>
/// The result borders below which the customer shows a bad or the default emotion.
/// </summary>
public static class OrderResult
{
    public static float badEmotionBorder;
    public static float defaultEmotionBorder;
}
