using UnityEngine;

/// <summary>
/// Plays a sound effect found by its resource path.
/// </summary>
public static class AudioController
{
    public static void PlaySfx(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip != null)
        {
            AudioSource.PlayClipAtPoint(clip, Vector3.zero);
        }
    }
}
