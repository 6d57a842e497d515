using UnityEngine;

/// <summary>
/// The sound effects of the phases, each on its own source.
/// </summary>
public class AudioEffectPlayer : Singleton<AudioEffectPlayer>
{
    [SerializeField] private AudioSource stopFX;

    public AudioSource StopFX => stopFX;
}
