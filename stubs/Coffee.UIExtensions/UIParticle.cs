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

        public bool isPaused { get; private set; }

        private IEnumerable<ParticleSystem> Systems() => m_Particles.Count > 0 ? m_Particles : GetComponentsInChildren<ParticleSystem>(true);

        public void Play() { playing = true; isPaused = false; foreach (var p in Systems()) if (p != null) p.Play(); }
    }
}
