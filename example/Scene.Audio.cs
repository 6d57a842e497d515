using UnityEngine;

public static partial class MainSceneBuilder
{
    /// <summary>The audio manager with a clip for each of its sounds (AudioData).</summary>
    private static void PartAudio()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        Inspector.Set(audio, "clips", System.Array.ConvertAll(System.Enum.GetNames(typeof(AudioData)), x => new AudioClip { name = x }));
    }
}
