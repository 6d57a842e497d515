/*
 * Registers itself with Order at Start as a counted Flavoring-phase order whose result is always
 * 0.
 */
using UnityEngine;

public class SprinklingOrder : MonoBehaviour, IOrder
{
    public bool IsAccount { get => true; }
    public OrderPhaseType PhaseType { get => OrderPhaseType.Flavoring; }

    private void Start()
    {
        Order.Register(this);
    }

    public int GetResult()
    {
        return 0;
    }
}
