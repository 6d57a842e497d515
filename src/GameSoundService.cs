using UnityEngine;

/// <summary>
/// The table's sounds.
/// </summary>
public class GameSoundService : MonoBehaviour
{
    [SerializeField] private SoundEffect tableActivateSound;

    public void PlayTableActivateSound()
    {
        tableActivateSound.Play();
    }
}
