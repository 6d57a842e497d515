using UnityEngine;

/// <summary>
/// The game's settings, set from the scene object when it wakes and read through the statics:
/// whether the perfect areas light up, and the world the nigiri phase is played in.
/// </summary>
public class GameSettings : MonoBehaviour
{
    [SerializeField] private bool perfectAreasActive = true;
    [SerializeField] private GameObject worldPrefab;

    public static bool O_PERFECT_AREAS_ACTIVE { get; private set; }
    public static GameObject WorldPrefab { get; private set; }

    private void Awake()
    {
        O_PERFECT_AREAS_ACTIVE = perfectAreasActive;
        WorldPrefab = worldPrefab;
    }
}
