using UnityEngine;

// Token: 0x02000103 RID: 259
public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	// Token: 0x1700018D RID: 397
	// (get) Token: 0x0600086B RID: 2155
	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType<T>();
			}
			return _instance;
		}
	}

	// Token: 0x0600086C RID: 2156
	protected void Awake()
	{
		if (_instance == null)
		{
			_instance = (T)this;
		}
		Setup();
	}

	// Token: 0x0600086D RID: 2157
	protected virtual void Setup()
	{
	}

	// Token: 0x04000765 RID: 1893
	private static T _instance;
}
