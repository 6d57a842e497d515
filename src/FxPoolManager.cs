using Lean.Pool;

/// <summary>
/// The pooled effects of the UI.
/// </summary>
public static class FxPoolManager
{
	public static void DeSpawnUIAll()
	{
		LeanPool.DespawnAll();
	}
}
