using System;

/// <summary>
/// A value of PlayerData kept in the save under its own key.
/// </summary>
public interface IPlayerPrefsData : IDisposable
{
	void Load(string key, IDataResolver dataResolver);

	void Save();
}
