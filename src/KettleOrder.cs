/*
 * Reports a soup-phase order that is always counted, with a fixed result of 100.
 */
using Inventory;
using UnityEngine;

public class KettleOrder : MonoBehaviour, IOrder
{
    private void Start()
    {
    }

    public OrderPhaseType PhaseType => OrderPhaseType.Soup;

    public bool IsAccount => true;

    public int GetResult()
    {
        return 100;
    }
}
