using DG.Tweening;
using Lean.Pool;
using UnityEngine;

/// <summary>
/// A spice shaker: while on, it sprinkles a batch every interval; turned off, it goes to its place.
/// </summary>
public class SlicedSpice : MonoBehaviour, IPoolPrefab
{
    [SerializeField] private SpawnSprinkles spawnSprinkles;
    [SerializeField] private float interval = 0.1f;
    [SerializeField] private float returnTime = 0.3f;

    public SlicedSpicesPlace currentSlP;

    public Color chosenColor => spawnSprinkles.SprinklesColor;

    public void OnSpawner()
    {
        CancelInvoke();
        InvokeRepeating(nameof(Sprinkle), 0f, interval);
    }

    /// <summary>
    /// A spice that is on stops and goes to its place; one already off stays as it is.
    /// </summary>
    public void OffSpawner()
    {
        if (!IsInvoking(nameof(Sprinkle)))
            return;
        CancelInvoke();
        transform.DOMove(currentSlP.localSpicesPlace.position, returnTime);
    }

    public void ReturnToPool()
    {
        CancelInvoke();
        LeanPool.Despawn(gameObject);
    }

    private void Sprinkle()
    {
        spawnSprinkles.Spawn();
    }
}
