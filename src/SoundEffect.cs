using SaveSystem;
using UnityEngine;

/// <summary>
/// One sound: each play picks one of its clips and plays it on a new AudioSource at the effect's
/// volume, which is removed when the clip ends. Nothing plays while the player has sound off.
/// </summary>
[CreateAssetMenu(menuName = "WokSimConfig/SoundEffect")]
public class SoundEffect : ScriptableObject
{
    public AudioClip[] clips;

    [Range(0, 1f)]
    public float volume = 1f;

    public SoundSettings3D settings3D;

    public AudioSource Play(float volumeScale = 1f)
    {
        if (!SaveController.IsMusicOn || clips == null || clips.Length == 0)
            return null;

        var source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = clips[Random.Range(0, clips.Length)];
        source.volume = volume * volumeScale;
        source.Play();
        Destroy(source.gameObject, source.clip.length);
        return source;
    }

    public AudioSource Play3D(Vector3 position, float volumeScale = 1f)
    {
        var source = Play(volumeScale);
        if (source == null)
            return null;

        source.transform.position = position;
        source.spatialBlend = 1f;
        if (settings3D != null)
        {
            source.dopplerLevel = settings3D.dopplerLevel;
            source.spread = settings3D.spread;
            source.rolloffMode = settings3D.volumeRolloff;
            source.minDistance = settings3D.minDistance;
            source.maxDistance = settings3D.maxDistance;
        }
        return source;
    }
}
