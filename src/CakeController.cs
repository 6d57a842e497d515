using System;
using UnityEngine;

/// <summary>
/// A cake served on the plate, with its wings. callbackPendingStarFlyForFinishLevel is the star fly
/// that waits for the serving to end (none by default).
/// </summary>
public class CakeController : MonoBehaviour
{
    public static Action callbackPendingStarFlyForFinishLevel = delegate { };

    [SerializeField] private GameObject[] wings;

    public void Dispose()
    {
        Destroy(gameObject);
    }

    public void DisableWingsBeforeDispenser()
    {
        foreach (GameObject wing in wings)
            wing.SetActive(false);
    }
}
