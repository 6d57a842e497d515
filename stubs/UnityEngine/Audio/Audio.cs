// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener, AudioMixer, AudioMixerGroup): nothing is heard; a source keeps its values and plays for its clip's length in the stand-in time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode { }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: the clip's length in seconds (1 until set).</summary>
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        private bool playing, paused;
        private float startTime;
        /// <summary>Stand-in only: every clip this source started (Play or PlayOneShot), in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying => playing && !paused && (loop || clip != null && Time.time - startTime < clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));

        public void Play() { playing = true; paused = false; startTime = Time.time; played.Add(clip); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => played.Add(clip);
        public void Stop() { playing = false; paused = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
    }
}
