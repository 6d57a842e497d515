using UnityEngine;

/// <summary>
/// The named sounds, each playing on an AudioSource of this object.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public void PlaySoundFromPool(string soundName)
    {
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            if (source.clip != null && source.clip.name == soundName)
                source.Play();
        }
    }

    public void StopSound(string soundName)
    {
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            if (source.clip != null && source.clip.name == soundName)
                source.Stop();
        }
    }
}
