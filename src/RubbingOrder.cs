/*
 * Reports the rubbing phase's dropped-particle count as this order's counted result.
 */
using UnityEngine;

public class RubbingOrder : MonoBehaviour, IOrder
{
    public OrderPhaseType PhaseType =>
        OrderPhaseType.Rubbing;

    public bool IsAccount => true;

    public int GetResult()
    {
        return Order.Phase.GetComponent<RubbingPhase>().CountDropParticles;
    }
}
