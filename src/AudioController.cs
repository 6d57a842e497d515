using UnityEngine;

/// <summary>
/// Plays a sound effect found by its resource path, once, on a source removed when it ends.
/// </summary>
public static class AudioController
{
    public static void PlaySfx(string path)
    {
        AudioClip clip = Resources.Load<AudioClip>(path);
        if (clip != null)
        {
            AudioSource source = new GameObject(path).AddComponent<AudioSource>();
            source.PlayOneShot(clip);
            Object.Destroy(source.gameObject, clip.length);
        }
    }
}
