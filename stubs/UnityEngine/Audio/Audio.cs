// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener, AudioMixer, AudioMixerGroup): nothing is heard; sources keep their values and play for the clip's length in the stand-in time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: the clip's length in seconds (1 by default).</summary>
        public float length { get; set; } = 1f;
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
        public int samples => (int)(length * frequency);
        public bool LoadAudioData() => true;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        private bool playing, paused;
        private float startTime;
        /// <summary>Stand-in only: every clip this source started (Play or PlayOneShot), for the tests to read.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public int priority { get; set; } = 128;
        public float panStereo { get; set; }
        public float spatialBlend { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float spread { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        private float Length => clip == null ? 0f : clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch));
        public bool isPlaying => playing && !paused && (loop || Time.time - startTime < Length);
        public float time
        {
            get => playing && clip != null ? (loop ? (Time.time - startTime) * pitch % clip.length : Mathf.Min(clip.length, (Time.time - startTime) * pitch)) : 0f;
            set => startTime = Time.time - value / Mathf.Max(0.01f, pitch);
        }

        private void Awake() { if (playOnAwake && clip != null) Play(); }

        public void Play() { playing = true; paused = false; startTime = Time.time; played.Add(clip); }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float delay) { Play(); startTime += delay; }
        public void PlayScheduled(double time) => Play();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() => paused = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        private readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
        public bool ClearFloat(string name) => parameters.Remove(name);
        /// <summary>Stand-in only: a group of this mixer, made on first ask, for FindMatchingGroups.</summary>
        public AudioMixerGroup AddGroup(string name)
        {
            var g = groups.FirstOrDefault(x => x.name == name);
            if (g == null) { g = new AudioMixerGroup { name = name, audioMixer = this }; groups.Add(g); }
            return g;
        }
        public AudioMixerGroup[] FindMatchingGroups(string subPath) => groups.Where(g => subPath == null || g.name.Contains(subPath)).ToArray();
        public AudioMixerSnapshot FindSnapshot(string name) => new AudioMixerSnapshot { name = name, audioMixer = this };
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) { }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }
        public void TransitionTo(float timeToReach) { }
    }
}
