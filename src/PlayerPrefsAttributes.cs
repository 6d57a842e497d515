/// <summary>
/// The keys PlayerPrefsWrapper saves under.
/// </summary>
public enum PlayerPrefsAttributes
{
    NoodleTutorial
}
