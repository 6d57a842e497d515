/*
 * Wraps one saved value of type T with a key and a data resolver. Load binds both and restores the
 * stored value. Each later set of Value notifies listeners and writes the value back.
 */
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
		set
		{
			this.m_Value = value;
			this.OnChange?.Invoke(value);
			this.Save();
		}
	}

	public string Version
	{
		get
		{
			return this.m_Version;
		}
	}

	public static implicit operator T(PlayerPrefsData<T> data)
	{
		return data.m_Value;
	}

	/// <summary>
	/// Binds the value to its key and reads it back; a save made under another version is dropped.
	/// </summary>
	public void Load(string key, IDataResolver dataResolver)
	{
		this.m_Key = key;
		this.m_DataResolver = dataResolver;
		PlayerPrefsData<T> saved = dataResolver.GetMy<PlayerPrefsData<T>>(key);
		// Null and empty versions count as equal. On a miss, the current value stays, whether new
		// T() or the serialized one.
		if (saved != null && (saved.m_Version ?? string.Empty) == (this.m_Version ?? string.Empty))
		{
			this.m_Value = saved.m_Value;
		}
	}

	public void Save()
	{
		// Does nothing before Load or after Dispose, because the resolver is null then.
		this.m_DataResolver?.SetMy(this.m_Key, this);
	}

	public void Dispose()
	{
		this.Save();
		this.m_DataResolver = null;
		this.OnChange = null;
	}

	[SerializeField]
	private string m_Version;

	[SerializeField]
	private T m_Value = new T();

	private string m_Key;

	private IDataResolver m_DataResolver;
}
