// Stand-in for Unity's Animator, Animation, AnimationClip, AnimationEvent and RuntimeAnimatorController: parameters are stored, the current state's time runs with the frames and calls the clip's events; no pose is animated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>Stand-in only: the clip's length in seconds (1 until set).</summary>
        public float length { get; set; } = 1f;
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>Stand-in only: the clips of the controller's states; a state plays the clip of its name.</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        // The parameters and the animator owning them; a copy made by Instantiate takes its own table on first use.
        private (int owner, Dictionary<int, object> values) parameters;
        private string state;
        private float time;

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        /// <summary>Stand-in only: every trigger set so far, in order.</summary>
        public readonly List<string> triggered = new List<string>();

        public static int StringToHash(string name) => Shader.PropertyToID("anim:" + name);
        private Dictionary<int, object> Parameters
        {
            get
            {
                if (parameters.values == null || parameters.owner != GetInstanceID()) parameters = (GetInstanceID(), parameters.values == null ? new Dictionary<int, object>() : new Dictionary<int, object>(parameters.values));
                return parameters.values;
            }
        }
        private T Get<T>(int id) => Parameters.TryGetValue(id, out var v) && v is T t ? t : default;

        public void SetTrigger(string name) { triggered.Add(name); Parameters[StringToHash(name)] = true; }
        public void SetBool(string name, bool value) => Parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => Parameters[id] = value;
        public void SetFloat(string name, float value) => Parameters[StringToHash(name)] = value;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            state = stateName;
            time = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
        }
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        private AnimationClip Clip => runtimeAnimatorController?.animationClips.FirstOrDefault(c => c != null && c.name == state);
        private float Length => Clip?.length ?? 1f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { name = state, normalizedTime = time, length = Length };

        // With no state asked for, the controller's first clip plays, as its default state; an event is
        // called each time the clip's time passes it.
        private void Update()
        {
            state ??= runtimeAnimatorController?.animationClips.FirstOrDefault()?.name;
            if (state == null) return;
            float from = time;
            time += Time.deltaTime * speed / Math.Max(1e-4f, Length);
            foreach (var e in Clip?.events ?? new AnimationEvent[0])
                if (Mathf.Floor(from - e.time / Length) < Mathf.Floor(time - e.time / Length)) Engine.SendToObject(gameObject, e.functionName);
        }
    }

    public class AnimationState
    {
        internal Animation owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length => clip?.length ?? 1f;
        public float normalizedTime { get => time / Math.Max(1e-4f, length); set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        private List<AnimationState> states = new List<AnimationState>();
        private AnimationClip _clip;

        public AnimationClip clip { get => _clip; set { _clip = value; if (value != null) State(value.name).clip = value; } }

        // A copy made by Instantiate gets its own states.
        private AnimationState State(string name)
        {
            if (states.Count > 0 && states[0].owner != this)
                states = states.Select(s => new AnimationState { owner = this, clip = s.clip, name = s.name, speed = s.speed, time = s.time, enabled = s.enabled }).ToList();
            AnimationState st = states.FirstOrDefault(x => x.name == name);
            if (st == null) { st = new AnimationState { owner = this, name = name }; states.Add(st); }
            return st;
        }

        public AnimationState this[string name] => State(name);
        public void Sample() { }
    }
}
