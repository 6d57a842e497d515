using UnityEngine;

/// <summary>
/// The game's localization; the rolling adds one when there is none.
/// </summary>
public class LocalizationManager : MonoBehaviour
{
}
