using System;
using UnityEngine;

[Serializable]
public class PlayerPrefsData<T> : IPlayerPrefsData where T : new()
{
	public event Action<T> OnChange;

	public T Value
	{
		get
		{
			return this.m_Value;
		}
		// The setter only assigns the field; it neither raises OnChange nor saves.
		set
		{
			this.m_Value = value;
		}
	}

	public string Version
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Lets the wrapper be used directly where a T is expected.
	/// </summary>
	public static implicit operator T(PlayerPrefsData<T> d)
	{
		return default(T);
	}

	public void Save()
	{
	}

	public void Dispose()
	{
	}

	[SerializeField]
	private string m_Version;

	[SerializeField]
	private T m_Value;

	private string m_Key;

	private IDataResolver m_DataResolver;
}
