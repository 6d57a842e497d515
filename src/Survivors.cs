using UnityEngine;

/// <summary>
/// The serving of the current order: its plates and the foods that go on them.
/// </summary>
public class Survivors : Singleton<Survivors>
{
    [SerializeField] private OrderPhaseData orderPhaseData;

    public OrderPhaseData OrderPhaseData => orderPhaseData;
}
