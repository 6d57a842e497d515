/// <summary>
/// Keys of the values that DataManager.json keeps.
/// </summary>
public static class DataKeysJSON
{
	public const string MECHANIC_DATA = "MECHANIC_DATA";
}
