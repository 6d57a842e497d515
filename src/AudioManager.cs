using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays looping sounds, one source per sound and owner, so each owner stops only its own.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [SerializeField] private AudioClip[] clips;

    private readonly Dictionary<(AudioData, Object), AudioSource> sources = new Dictionary<(AudioData, Object), AudioSource>();
    private AudioSource sfx;

    /// <summary>
    /// Plays a sound once, over the looping ones.
    /// </summary>
    public void PlaySfx(AudioData sound)
    {
        if (sfx == null)
            sfx = gameObject.AddComponent<AudioSource>();
        sfx.PlayOneShot(clips[(int)sound]);
    }

    public void Play(AudioData sound, Object owner)
    {
        if (!sources.TryGetValue((sound, owner), out var source) || source == null)
            sources[(sound, owner)] = source = gameObject.AddComponent<AudioSource>();
        source.clip = clips[(int)sound];
        source.loop = true;
        source.Play();
    }

    public void Stop(AudioData sound, Object owner)
    {
        if (sources.TryGetValue((sound, owner), out var source) && source != null)
            source.Stop();
    }

    public void StopSound(AudioData sound)
    {
        foreach (var pair in sources)
            if (pair.Key.Item1 == sound && pair.Value != null)
                pair.Value.Stop();
    }
}
