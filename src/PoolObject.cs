using Lean.Pool;
using UnityEngine;

/// <summary>
/// An object that comes from the pool: spawned again from the despawned ones.
/// </summary>
public class PoolObject : MonoBehaviour
{
    public TrailRenderer trails;

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return LeanPool.Spawn(prefab, position, rotation);
    }
}
