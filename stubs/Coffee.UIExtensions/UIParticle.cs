// Stand-in for Coffee's UIParticle: a UI graphic that plays, stops and clears the ParticleSystems under it; scale held as a value.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIParticle : MaskableGraphic
    {
        [SerializeField] private Vector3 m_Scale3D = new Vector3(10f, 10f, 10f);
        [SerializeField] private List<ParticleSystem> m_Particles = new List<ParticleSystem>();
        private bool playing;

        public float scale { get => m_Scale3D.x; set => m_Scale3D = new Vector3(value, value, value); }
        public Vector3 scale3D { get => m_Scale3D; set => m_Scale3D = value; }
        public List<ParticleSystem> particles => m_Particles;
        public bool isPlaying => playing && isActiveAndEnabled;
        public bool isPaused { get; private set; }

        private IEnumerable<ParticleSystem> Systems() => m_Particles.Count > 0 ? m_Particles : GetComponentsInChildren<ParticleSystem>(true);

        public void Play() { playing = true; isPaused = false; foreach (var p in Systems()) if (p != null) p.Play(); }
        public void Pause() => isPaused = true;
        public void Stop() { playing = false; isPaused = false; foreach (var p in Systems()) if (p != null) p.Stop(); }
        public void Clear() { foreach (var p in Systems()) if (p != null) p.Clear(); }
        public void RefreshParticles() { m_Particles.Clear(); m_Particles.AddRange(GetComponentsInChildren<ParticleSystem>(true)); }
    }
}
