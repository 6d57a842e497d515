// Stand-in for Unity's ParticleSystem and ParticleSystemRenderer: playing state over the stand-in time, emitted counts, and modules as settable holders; nothing is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }
    public enum ParticleSystemSimulationSpace { Local, World, Custom }
    public enum ParticleSystemScalingMode { Hierarchy, Local, Shape }
    public enum ParticleSystemRenderMode { Billboard, Stretch, HorizontalBillboard, VerticalBillboard, Mesh, None }
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
    public enum ParticleSystemShapeType { Sphere = 0, Hemisphere = 2, Cone = 4, Box = 5, Circle = 10, Edge = 12 }

    public class ParticleSystem : Component
    {
        private bool playing, paused, emitting;
        private float startTime;
        private int emitted;
        internal float rateOverTime = 10f;
        private OwnedValues<string> values;

        internal T Get<T>(string key, T fallback) => OwnedValues<string>.For(this, ref values).TryGetValue(key, out var v) ? (T)v : fallback;
        internal void Set(string key, object value) => OwnedValues<string>.For(this, ref values)[key] = value;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);
        public SizeOverLifetimeModule sizeOverLifetime => new SizeOverLifetimeModule(this);

        private float Lifetime => main.duration + main.startLifetime.constantMax;
        public bool isEmitting => playing && !paused && emitting && (main.loop || Time.time - startTime < main.duration);
        public bool isPlaying => playing && !paused && (main.loop || Time.time - startTime < Lifetime);
        public bool isStopped => !playing || (!main.loop && !paused && Time.time - startTime >= Lifetime);
        public bool isPaused => paused;
        public int particleCount => isPlaying ? emitted + (isEmitting && emission.enabled ? (int)((Time.time - startTime) * rateOverTime) : 0) : 0;
        public float time { get => playing ? Time.time - startTime : 0f; set => startTime = Time.time - value; }
        public float totalTime => time;
        public bool useAutoRandomSeed { get; set; } = true;
        public uint randomSeed { get; set; }

        private void Awake() { if (main.playOnAwake) Play(false); }

        private IEnumerable<ParticleSystem> With(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var ps in With(withChildren))
            {
                if (ps.paused) { ps.paused = false; continue; }
                if (!ps.playing || !ps.isPlaying) { ps.startTime = Time.time; ps.emitted = 0; }
                ps.playing = true; ps.emitting = true;
            }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (var ps in With(withChildren))
            {
                ps.emitting = false; ps.paused = false;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) { ps.playing = false; ps.emitted = 0; }
                else ps.playing = false;
            }
        }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { foreach (var ps in With(withChildren)) if (ps.playing) ps.paused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (var ps in With(withChildren)) ps.emitted = 0; }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { Play(withChildren); time = t; }
        public bool IsAlive() => IsAlive(true);
        public bool IsAlive(bool withChildren) { foreach (var ps in With(withChildren)) if (ps.isPlaying) return true; return false; }
        public void Emit(int count)
        {
            emitted += count;
            if (!playing) { playing = true; emitting = false; startTime = Time.time; }
        }
        public void Emit(EmitParams emitParams, int count) => Emit(count);

        public struct EmitParams
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public Color32 startColor { get; set; }
            public float startSize { get; set; }
            public float startLifetime { get; set; }
            public bool applyShapeToPosition { get; set; }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get => constantMax; set { constantMin = constantMax = value; } }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curve { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constant; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; this.curve = curve; constantMax = multiplier; }
            public float Evaluate(float time) => mode == ParticleSystemCurveMode.Curve && curve != null ? curve.Evaluate(time) * curveMultiplier : constantMax;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get => colorMax; set { colorMin = colorMax = value; } }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public Gradient gradient { get; set; }
            public MinMaxGradient(Color color) : this() { this.color = color; }
            public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradient; colorMin = colorMax = gradient.Evaluate(0f); }
            public Color Evaluate(float time) => mode == ParticleSystemGradientMode.Gradient && gradient != null ? gradient.Evaluate(time) : colorMax;
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }

        public struct Burst
        {
            public float time { get; set; }
            public MinMaxCurve count { get; set; }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
            public Burst(float time, short count) : this() { this.time = time; this.count = count; cycleCount = 1; }
            public Burst(float time, MinMaxCurve count) : this() { this.time = time; this.count = count; cycleCount = 1; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public float duration { get => ps.Get("duration", 5f); set => ps.Set("duration", value); }
            public bool loop { get => ps.Get("loop", true); set => ps.Set("loop", value); }
            public bool playOnAwake { get => ps.Get("playOnAwake", true); set => ps.Set("playOnAwake", value); }
            public bool prewarm { get => ps.Get("prewarm", false); set => ps.Set("prewarm", value); }
            public MinMaxCurve startDelay { get => ps.Get("startDelay", new MinMaxCurve(0f)); set => ps.Set("startDelay", value); }
            public MinMaxCurve startLifetime { get => ps.Get("startLifetime", new MinMaxCurve(5f)); set => ps.Set("startLifetime", value); }
            public float startLifetimeMultiplier { get => startLifetime.constantMax; set => startLifetime = value; }
            public MinMaxCurve startSpeed { get => ps.Get("startSpeed", new MinMaxCurve(5f)); set => ps.Set("startSpeed", value); }
            public float startSpeedMultiplier { get => startSpeed.constantMax; set => startSpeed = value; }
            public MinMaxCurve startSize { get => ps.Get("startSize", new MinMaxCurve(1f)); set => ps.Set("startSize", value); }
            public float startSizeMultiplier { get => startSize.constantMax; set => startSize = value; }
            public MinMaxCurve startRotation { get => ps.Get("startRotation", new MinMaxCurve(0f)); set => ps.Set("startRotation", value); }
            public MinMaxGradient startColor { get => ps.Get("startColor", new MinMaxGradient(Color.white)); set => ps.Set("startColor", value); }
            public MinMaxCurve gravityModifier { get => ps.Get("gravityModifier", new MinMaxCurve(0f)); set => ps.Set("gravityModifier", value); }
            public float simulationSpeed { get => ps.Get("simulationSpeed", 1f); set => ps.Set("simulationSpeed", value); }
            public bool useUnscaledTime { get => ps.Get("useUnscaledTime", false); set => ps.Set("useUnscaledTime", value); }
            public int maxParticles { get => ps.Get("maxParticles", 1000); set => ps.Set("maxParticles", value); }
            public ParticleSystemSimulationSpace simulationSpace { get => ps.Get("simulationSpace", ParticleSystemSimulationSpace.Local); set => ps.Set("simulationSpace", value); }
            public ParticleSystemScalingMode scalingMode { get => ps.Get("scalingMode", ParticleSystemScalingMode.Local); set => ps.Set("scalingMode", value); }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.Get("emission.enabled", true); set => ps.Set("emission.enabled", value); }
            public MinMaxCurve rateOverTime { get => new MinMaxCurve(ps.rateOverTime); set => ps.rateOverTime = value.constantMax; }
            public float rateOverTimeMultiplier { get => ps.rateOverTime; set => ps.rateOverTime = value; }
            public MinMaxCurve rateOverDistance { get => ps.Get("rateOverDistance", new MinMaxCurve(0f)); set => ps.Set("rateOverDistance", value); }
            public int burstCount => ps.Get("bursts", new Burst[0]).Length;
            public void SetBursts(Burst[] bursts) => ps.Set("bursts", (Burst[])bursts.Clone());
            public void SetBurst(int index, Burst burst) { var b = ps.Get("bursts", new Burst[0]); if (index < b.Length) b[index] = burst; }
            public Burst GetBurst(int index) => ps.Get("bursts", new Burst[0])[index];
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.Get("shape.enabled", true); set => ps.Set("shape.enabled", value); }
            public ParticleSystemShapeType shapeType { get => ps.Get("shapeType", ParticleSystemShapeType.Cone); set => ps.Set("shapeType", value); }
            public float radius { get => ps.Get("shape.radius", 1f); set => ps.Set("shape.radius", value); }
            public float angle { get => ps.Get("shape.angle", 25f); set => ps.Set("shape.angle", value); }
            public Vector3 position { get => ps.Get("shape.position", Vector3.zero); set => ps.Set("shape.position", value); }
            public Vector3 rotation { get => ps.Get("shape.rotation", Vector3.zero); set => ps.Set("shape.rotation", value); }
            public Vector3 scale { get => ps.Get("shape.scale", Vector3.one); set => ps.Set("shape.scale", value); }
            public MeshRenderer meshRenderer { get => ps.Get<MeshRenderer>("shape.meshRenderer", null); set => ps.Set("shape.meshRenderer", value); }
        }

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.Get("col.enabled", false); set => ps.Set("col.enabled", value); }
            public MinMaxGradient color { get => ps.Get("col.color", new MinMaxGradient(Color.white)); set => ps.Set("col.color", value); }
        }

        public struct VelocityOverLifetimeModule
        {
            private readonly ParticleSystem ps;
            internal VelocityOverLifetimeModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.Get("vel.enabled", false); set => ps.Set("vel.enabled", value); }
            public MinMaxCurve x { get => ps.Get("vel.x", new MinMaxCurve(0f)); set => ps.Set("vel.x", value); }
            public MinMaxCurve y { get => ps.Get("vel.y", new MinMaxCurve(0f)); set => ps.Set("vel.y", value); }
            public MinMaxCurve z { get => ps.Get("vel.z", new MinMaxCurve(0f)); set => ps.Set("vel.z", value); }
        }

        public struct SizeOverLifetimeModule
        {
            private readonly ParticleSystem ps;
            internal SizeOverLifetimeModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.Get("sol.enabled", false); set => ps.Set("sol.enabled", value); }
            public MinMaxCurve size { get => ps.Get("sol.size", new MinMaxCurve(1f)); set => ps.Set("sol.size", value); }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
        public Material trailMaterial { get; set; }
        public float minParticleSize { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        internal override Bounds LocalBounds() => new Bounds(Vector3.zero, Vector3.one);
    }
}
