using SaveSystem;
using UnityEngine;

/// <summary>
/// Puts the saved sound switch in force when the level cycle starts.
/// </summary>
public class SetupSound : MonoBehaviour
{
    public void Setup()
    {
        AudioListener.pause = !SaveController.IsMusicOn;
    }
}
