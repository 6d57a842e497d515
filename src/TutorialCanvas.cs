using UnityEngine;

/// <summary>
/// The tutorial's hint over the game, shown while active.
/// </summary>
public class TutorialCanvas : MonoBehaviour
{
    public bool IsActive
    {
        get => gameObject.activeSelf;
        set => gameObject.SetActive(value);
    }

    /// <summary>
    /// Whether the hint is the kitchen's rather than the phase's.
    /// </summary>
    public bool IsKitchenTutorial { get; set; }
}
