using Lean.Pool;
using UnityEngine;

/// <summary>
/// An object taken from its prefab's pool and given back to it instead of being destroyed.
/// </summary>
public class PoolableObject : MonoBehaviour
{
	public static new T Instantiate<T>(T original, Transform parent) where T : PoolableObject
	{
		return LeanPool.Spawn(original, parent);
	}

	public void Return()
	{
		LeanPool.Despawn(this);
	}
}
