using UnityEngine;

public class SprinklingOrder : MonoBehaviour, IOrder
{
    /// <summary>
    /// Always counted, and always reports a result of 0.
    /// </summary>
    public bool IsAccount { get => true; }
    public OrderPhaseType PhaseType { get => OrderPhaseType.Flavoring; }

    private void Start()
    {
    }

    public int GetResult()
    {
        return 0;
    }
}
