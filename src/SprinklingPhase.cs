using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SprinklingPhase : MonoBehaviour
{
    public Inventory.Item MechanicItem => mechanicPresent;
    public Flavoring Flavoring => flavoring;

    public static event System.Action OnComplete;

    [SerializeField] private Inventory.Item mechanicPresent;
    [SerializeField] private Flavoring flavoring;

    private bool isCompleted;
    private SprinklingOrder _sprinklingOrder;

    public SprinklingOrder SprinklingOrder => _sprinklingOrder;

    public IEnumerator PrepareFlavoring() 
    {
        // Waits until something subscribes, then raises OnComplete once. Subscribers added later
        // are missed.
        yield return new WaitUntil(() => SprinklingPhase.OnComplete != null);
        SprinklingPhase.OnComplete();
    }
}
