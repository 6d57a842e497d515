/// <summary>
/// Where saved values live: each is written and read back under its key.
/// </summary>
public interface IDataResolver
{
	T GetMy<T>(string key);

	void SetMy<T>(string key, T value);
}
