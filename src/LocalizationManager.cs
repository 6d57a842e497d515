using UnityEngine;

/// <summary>
/// The language of the game's texts; None keeps the system's.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
    public NordeFenLanguage Language { get; set; }
}
