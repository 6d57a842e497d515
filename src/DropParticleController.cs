using UnityEngine;

/// <summary>
/// Sends the collected drop particles on their way, one collector particle each.
/// </summary>
public class DropParticleController : Singleton<DropParticleController>
{
    [SerializeField] private GameObject collectorParticlePrefab;

    public void CollectorParticle()
    {
        Instantiate(collectorParticlePrefab, transform.position, Quaternion.identity, transform);
    }
}
