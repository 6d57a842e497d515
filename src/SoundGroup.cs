/*
 * Plays one randomly chosen effect from the list at the group volume, either plainly or at a world
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu]
public class SoundGroup : ScriptableObject
{
    [InlineEditor]
    public List<SoundEffect> soundEffects;
    
    [Range(0, 1f)]
    public float volume;
    
    [HorizontalGroup] [Button]
    public void Play()
    {
        if (soundEffects.Count > 0)
            soundEffects[Random.Range(0, soundEffects.Count)].Play(volume);
    }
    
    public void Play3D(Vector3 position)
    {
        if (soundEffects.Count > 0)
            soundEffects[Random.Range(0, soundEffects.Count)].Play3D(position, volume);
    }
}
