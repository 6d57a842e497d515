using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Confetti over the rating: its particles play where the given image stands.
/// </summary>
public class WidgetConfits : MonoBehaviour
{
    public void PlayParticles(Image target)
    {
        transform.position = target.transform.position;
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
            particle.Play();
    }
}
