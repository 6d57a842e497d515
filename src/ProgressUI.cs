using UnityEngine;

/// <summary>
/// The level's progress UI, with the rate-us panel that it offers after a good level.
/// </summary>
public class ProgressUI : MonoBehaviour
{
    [SerializeField] private GameObject rateUsUI;

    public GameObject RateUsUI => rateUsUI;
}
