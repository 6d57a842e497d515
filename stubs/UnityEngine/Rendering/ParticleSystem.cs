// Stand-in for Unity's ParticleSystem and ParticleSystemRenderer: playing state over the stand-in time, emitted counts, and modules as settable holders; no particle is simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool playing;
        private float startTime;
        private int emitted;
        private float duration = 5f, rate = 10f;
        private bool loop = true, playOnAwake = true, emissionEnabled = true, colorOverLifetimeEnabled;
        private MinMaxCurve startLifetime = 5f, startSize = 1f, startSpeed = 5f;
        private MinMaxGradient startColor = Color.white, colorOverLifetimeColor = Color.white;
        private Vector3 shapePosition, shapeScale = Vector3.one;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
        public ShapeModule shape => new ShapeModule(this);

        // A system that does not loop stops once its duration and its particles' lifetime are over.
        public bool isPlaying => playing && (loop || Time.time - startTime < duration + startLifetime.constant);

        private void Awake() { if (playOnAwake) Play(false); }

        private IEnumerable<ParticleSystem> With(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            foreach (var ps in With(withChildren))
            {
                if (!ps.isPlaying) { ps.startTime = Time.time; ps.emitted = 0; }
                ps.playing = true;
            }
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { foreach (var ps in With(withChildren)) ps.playing = false; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { foreach (var ps in With(withChildren)) ps.emitted = 0; }
        public void Emit(int count)
        {
            if (!isPlaying) { playing = true; startTime = Time.time; emitted = 0; }
            emitted += count;
        }

        // Like Unity's modules, a gradient read or written is a copy: changing it changes nothing until it is set back.
        private static MinMaxGradient Own(MinMaxGradient g)
        {
            if (g.gradient == null) return g;
            var copy = new Gradient { mode = g.gradient.mode };
            copy.SetKeys(g.gradient.colorKeys, g.gradient.alphaKeys);
            return new MinMaxGradient(copy) { color = g.color };
        }

        public struct MinMaxCurve
        {
            /// <summary>
            /// The curve holds only a constant, unlike Unity's, which also has a mode, curves and a
            /// two-value range; rateOverTime and startLifetime use only this constant.
            /// </summary>
            public float constant { get; set; }
            public MinMaxCurve(float constant) : this() => this.constant = constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }
            public Gradient gradient { get; set; }
            public MinMaxGradient(Color color) : this() => this.color = color;
            public MinMaxGradient(Gradient gradient) : this() { this.gradient = gradient; color = gradient.Evaluate(0f); }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }

        public struct MainModule
        {
            private readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
            public MinMaxGradient startColor { get => Own(ps.startColor); set => ps.startColor = Own(value); }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) => this.ps = ps;
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => ps.rate; set => ps.rate = value.constant; }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem ps;
            internal ShapeModule(ParticleSystem ps) => this.ps = ps;
            public Vector3 position { get => ps.shapePosition; set => ps.shapePosition = value; }
            public Vector3 scale { get => ps.shapeScale; set => ps.shapeScale = value; }
        }

        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) => this.ps = ps;
            public MinMaxGradient color { get => Own(ps.colorOverLifetimeColor); set => ps.colorOverLifetimeColor = Own(value); }
        }
    }

    public class ParticleSystemRenderer : Renderer
    {
        /// <summary>
        /// The bounds are always a unit box at the local origin, unlike Unity, which bounds the
        /// live particles.
        /// </summary>
        internal override Bounds LocalBounds() => new Bounds(Vector3.zero, Vector3.one);
    }
}
