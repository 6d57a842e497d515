/// <summary>
/// The game's flow; the money it pays out is kept in the one store, PlayerData.money.
/// </summary>
public class GameController : Singleton<GameController>
{
	public static int GetMoney()
	{
		return PlayerData.Instance.money.Value;
	}

	public static void PlayMoney(int money)
	{
		PlayerData.Instance.money.Value += money;
	}
}
