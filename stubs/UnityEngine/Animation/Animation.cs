// Stand-in for Unity's Animator, Animation, AnimationClip and RuntimeAnimatorController: parameters are stored, the current state's time runs with the frames; no pose is animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        /// <summary>Stand-in only: the clip's length in seconds (1 by default), which the animator's state times run to.</summary>
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
        public bool legacy { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
        public void AddEvent(AnimationEvent e) => events = events.Append(e).ToArray();
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public string stringParameter { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>Stand-in only: the clips that the animator's states play; a state plays the clip of its name.</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name]
        {
            get => animationClips.FirstOrDefault(c => c.name == name);
            set => animationClips = animationClips.Where(c => c.name != name).Append(value).ToArray();
        }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int fullPathHash { get; internal set; }
        public int shortNameHash { get; internal set; }
        public int nameHash => fullPathHash;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public float speedMultiplier => 1f;
        public bool loop { get; internal set; }
        public int tagHash => 0;
        public bool IsName(string name) => this.name == name || this.name != null && this.name.EndsWith("." + name);
        public bool IsTag(string tag) => false;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class Animator : Behaviour
    {
        private OwnedValues<int> parameters;
        private readonly string[] states = new string[8];
        private readonly float[] times = new float[8];
        private readonly float[] layerWeights = { 1f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool isInitialized => runtimeAnimatorController != null;
        public int layerCount => 1;
        /// <summary>Stand-in only: every trigger set so far, in order, for the tests to read.</summary>
        public readonly List<string> triggered = new List<string>();

        public static int StringToHash(string name) => Shader.PropertyToID("anim:" + name);
        private Dictionary<int, object> Parameters => OwnedValues<int>.For(this, ref parameters);

        public void SetTrigger(string name) { triggered.Add(name); Parameters[StringToHash(name)] = true; }
        public void SetTrigger(int id) { triggered.Add(Shader.IDToName(id)); Parameters[id] = true; }
        public void ResetTrigger(string name) => Parameters.Remove(StringToHash(name));
        public void ResetTrigger(int id) => Parameters.Remove(id);
        public void SetBool(string name, bool value) => Parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => Parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => Parameters.TryGetValue(id, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => Parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => Parameters[id] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => SetFloat(name, value);
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => Parameters.TryGetValue(id, out var v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => Parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => Parameters[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => Parameters.TryGetValue(id, out var v) && v is int i ? i : 0;
        /// <summary>Stand-in only: whether a trigger is set and not yet reset.</summary>
        public bool IsTriggerSet(string name) => GetBool(name);

        public void SetLayerWeight(int layer, float weight) => layerWeights[layer] = weight;
        public float GetLayerWeight(int layer) => layerWeights[layer];

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Enter(stateName, layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) => Enter(Shader.IDToName(stateNameHash).Replace("anim:", ""), layer, normalizedTime);
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Enter(stateName, layer, normalizedTimeOffset);
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f) => Enter(stateName, layer, 0f);
        private void Enter(string state, int layer, float normalizedTime)
        {
            int l = Math.Max(0, layer);
            states[l] = state;
            times[l] = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        /// <summary>Stand-in only: the state each layer is playing.</summary>
        public string CurrentState(int layer = 0) => states[layer];
        private AnimationClip Clip(int layer) => runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == states[layer]);
        private float Length(int layer) => Clip(layer)?.length ?? 1f;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            string name = states[layer] ?? "";
            AnimationClip clip = Clip(layer);
            return new AnimatorStateInfo
            {
                name = name, fullPathHash = StringToHash(name), shortNameHash = StringToHash(name),
                normalizedTime = times[layer], length = Length(layer), speed = speed, loop = clip != null && clip.isLooping
            };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
        public bool IsInTransition(int layer) => false;
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
        {
            AnimationClip clip = Clip(layer);
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }
        public bool HasState(int layer, int stateID) => true;

        public void Rebind() { Array.Clear(states, 0, states.Length); Array.Clear(times, 0, times.Length); Parameters.Clear(); }
        public void Update(float deltaTime)
        {
            for (int l = 0; l < states.Length; l++)
                if (states[l] != null) times[l] += deltaTime * speed / Math.Max(1e-4f, Length(l));
        }
        private void Update()
        {
            if (updateMode != AnimatorUpdateMode.AnimatePhysics) Update(updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
        }
        private void FixedUpdate()
        {
            if (updateMode == AnimatorUpdateMode.AnimatePhysics) Update(Time.fixedDeltaTime);
        }
    }

    public class Avatar : Object { }

    public class AnimationState : TrackedReference
    {
        internal Animation owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip?.length ?? 1f;
        public float normalizedTime { get => time / Math.Max(1e-4f, length); set => time = value * length; }
    }

    public class TrackedReference { }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();
        private AnimationClip _clip;

        public AnimationClip clip { get => _clip; set { _clip = value; if (value != null) State(value.name, value); } }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        private List<AnimationState> States()
        {
            if (states.Count > 0 && states[0].owner != this) states = states.Select(s => new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed, wrapMode = s.wrapMode }).ToList();
            return states;
        }
        private AnimationState State(string name, AnimationClip clip = null)
        {
            AnimationState s = States().FirstOrDefault(x => x.name == name);
            if (s == null) { s = new AnimationState { owner = this, name = name, clip = clip }; states.Add(s); }
            return s;
        }

        public AnimationState this[string name] => State(name);
        public int GetClipCount() => States().Count;
        public void AddClip(AnimationClip clip, string newName) => State(newName, clip);
        public AnimationClip GetClip(string name) => States().FirstOrDefault(s => s.name == name)?.clip;

        public bool isPlaying => States().Any(s => s.enabled && Running(s));
        public bool IsPlaying(string name) => States().Any(s => s.name == name && s.enabled && Running(s));
        private static bool Running(AnimationState s) => s.wrapMode == WrapMode.Loop || s.clip != null && s.clip.isLooping || s.time < s.length;

        public bool Play() => _clip != null && Play(_clip.name);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string name, PlayMode mode = PlayMode.StopSameLayer)
        {
            foreach (var s in States()) s.enabled = false;
            AnimationState st = State(name);
            st.enabled = true; st.time = 0f;
            return true;
        }
        public void CrossFade(string name, float fadeLength = 0.3f) => Play(name);
        public AnimationState PlayQueued(string name) { Play(name); return State(name); }
        public void Stop() { foreach (var s in States()) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = State(name); s.enabled = false; s.time = 0f; }
        public void Rewind() { foreach (var s in States()) s.time = 0f; }
        public void Sample() { }
        public IEnumerator GetEnumerator() => States().ToList().GetEnumerator();

        private void Awake() { if (playAutomatically && _clip != null && gameObject.activeInHierarchy) Play(); }
        private void Update() { foreach (var s in States()) if (s.enabled) s.time += Time.deltaTime * s.speed; }
    }
}
