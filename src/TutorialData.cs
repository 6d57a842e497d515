using UnityEngine;

/// <summary>
/// The tutorial's sprites, one for each hint type, shipped in Resources as "TutorialData".
/// </summary>
[CreateAssetMenu(menuName = "Tutorial/TutorialData")]
public class TutorialData : ScriptableObject
{
    public enum Type
    {
        Drop,
        ToMountThere
    }

    [SerializeField] private Sprite[] sprites;

    public static Sprite GetSpriteByType(Type type)
    {
        return Resources.Load<TutorialData>("TutorialData").sprites[(int)type];
    }
}
