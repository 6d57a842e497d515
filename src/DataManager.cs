using UnityEngine;

/// <summary>
/// The game's save: values kept as JSON in PlayerPrefs under their keys.
/// </summary>
public class DataManager : IDataResolver
{
	public static readonly DataManager json = new DataManager();

	public T GetMy<T>(string key)
	{
		return PlayerPrefs.HasKey(key) ? JsonUtility.FromJson<T>(PlayerPrefs.GetString(key)) : default(T);
	}

	public void SetMy<T>(string key, T value)
	{
		PlayerPrefs.SetString(key, JsonUtility.ToJson(value));
		PlayerPrefs.Save();
	}
}
