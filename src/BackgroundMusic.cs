using UnityEngine;

/// <summary>
/// The music playing under the game, from its own AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class BackgroundMusic : MonoBehaviour
{
    public static void StopBackgroundMusic()
    {
        foreach (BackgroundMusic music in FindObjectsOfType<BackgroundMusic>())
        {
            music.GetComponent<AudioSource>().Stop();
        }
    }
}
