/// <summary>
/// The game's flow; the money it pays out is kept in PlayerData.money, the level in PlayerData.level.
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

	/// <summary>
	/// The player moves on to the next level, counted in PlayerData.level.
	/// </summary>
	public void IncreaseLevel()
	{
		PlayerData.Instance.level.Value++;
		Events.UpdateQueuePersonInIdle();
	}

	/// <summary>
	/// The win's effects, the game manager's particles "Star" and "RunSpeed", played where the
	/// controller stands.
	/// </summary>
	public void CreateStar()
	{
		GameManager.Instance.Particle("Star", false, transform.position);
	}

	public void CreateRunSpeed()
	{
		GameManager.Instance.Particle("RunSpeed", false, transform.position);
	}
}
