using UnityEngine;

/// <summary>
/// The gameplay HUD; transitionTutorial is the hint shown until the player acts.
/// </summary>
public class HUD : MonoBehaviour
{
    public GameObject transitionTutorial;
}
