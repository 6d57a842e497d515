using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Gives volume a 0 to 1 slider in the inspector.
/// </summary>
[CreateAssetMenu]
public class SoundGroup : ScriptableObject
{
    [InlineEditor]
    public List<SoundEffect> soundEffects;
    
    /// <summary>
    /// The inspector limits volume to 0 (silent) through 1 (full).
    /// </summary>
    [Range(0, 1f)]
    public float volume;
    
    [HorizontalGroup] [Button]
    public void Play()
    {
    }
    
    public void Play3D(Vector3 position)
    {
    }
}
