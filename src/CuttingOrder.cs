using UnityEngine;

/// <summary>
/// Placeholder order; it registers nothing and always returns 0.
/// </summary>
public class CuttingOrder : MonoBehaviour, IOrder
{
    public bool IsAccount { get; }
    public OrderPhaseType PhaseType { get; }

    public void RegisterOrder()
    {
    }

    public int GetResult()
    {
        return 0;
    }
}
