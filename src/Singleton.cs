using UnityEngine;

// Token: 0x02000103 RID: 259
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	// Token: 0x1700018D RID: 397
	// (get) Token: 0x0600086B RID: 2155
	public static T Instance
	{
		// Instance reads nothing; it always returns the default of T, which is null for this class
		// type.
		get
		{
			// Callers must check for null here, since _instance is never read or assigned by any
			// shown code.
			return default(T);
		}
	}

	// Token: 0x0600086C RID: 2156
	protected void Awake()
	{
	}

	// Token: 0x0600086D RID: 2157
	protected abstract void Setup();

	// Token: 0x04000765 RID: 1893
	private static T _instance;
}
