using UnityEngine;

/// <summary>
/// Plays the game's short sounds on its own source: a clip, or one found by name in Sounds/.
/// </summary>
public class SoundController : Singleton<SoundController>
{
    private AudioSource source;

    public void SEPlay(AudioClip clip)
    {
        if (source == null)
            source = gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(clip);
    }

    public void SFXPlay(string name)
    {
        SEPlay(Resources.Load<AudioClip>("Sounds/" + name));
    }
}
