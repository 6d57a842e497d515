/// <summary>
/// An object taken from a pool, that goes back to it.
/// </summary>
public interface IPoolPrefab
{
    void ReturnToPool();
}
