/// <summary>
/// Names shared by the sprinkling parts.
/// </summary>
public static class GlobalConsts
{
    public const string SHAKING_CLICK_SOUND_NAME = "ShakingClick";
}
