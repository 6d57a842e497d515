/*
 * Gives each subclass one shared instance: the first to wake claims it, or reading Instance
 * earlier searches the scene.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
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

	protected void Awake()
	{
		if (_instance == null)
		{
			_instance = (T)this;
		}
		// Setup runs on every copy, even duplicates that did not claim the instance.
		Setup();
	}

	protected virtual void Setup()
	{
	}

	private static T _instance;
}
