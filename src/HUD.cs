using UnityEngine;

/// <summary>
/// The gameplay HUD; transitionTutorial is the hint shown until the player acts, and the libra
/// widget shows while the wok is served.
/// </summary>
public class HUD : MonoBehaviour
{
    public GameObject transitionTutorial;

    [SerializeField] private GameObject libraWidget;

    public void ShowLibraWidget()
    {
        libraWidget.SetActive(true);
    }
}
