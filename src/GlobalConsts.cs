/// <summary>
/// Names shared by the sprinkling parts.
/// </summary>
public static class GlobalConsts
{
    /// <summary>
    /// These sound names are plain strings, so each must match its sound's name exactly; a typo
    /// shows only at run time.
    /// </summary>
    public const string SHAKING_CLICK_SOUND_NAME = "ShakingClick";
    public const string LEVEL_PASS_SPRINKLING_SOUND_NAME = "LevelPassSprinkling";
    public const string LEVEL_PASS_SPRINKLING_2_SOUND_NAME = "LevelPassSprinkling2";
    public const string LEVEL_PASS_SUCCESS_2_SOUND_NAME = "LevelPassSuccess2";
    public const string CLICK_PARTICLE_SOUND_NAME = "ClickParticle";
    /// <summary>
    /// As a Unity tag, this text must match a project tag exactly.
    /// </summary>
    public const string FINGER_TAG = "Finger";
}
