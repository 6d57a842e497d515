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

    private List<GameObject> commonSpice;
    private GameObject specialRewardSpice;

    /// <summary>
    /// The phase made from its prefab, with the spices of the level.
    /// </summary>
    public static SprinklingPhase Create(List<GameObject> commonSpice, GameObject specialRewardSpice)
    {
        var phase = Instantiate(PrefabController.Instance.SprinklingPhasePrefab).GetComponent<SprinklingPhase>();
        phase.commonSpice = commonSpice;
        phase.specialRewardSpice = specialRewardSpice;
        phase._sprinklingOrder = phase.GetComponent<SprinklingOrder>();
        return phase;
    }

    /// <summary>
    /// The rolls on the plate get their spices; the player sprinkles them.
    /// </summary>
    public void Execute()
    {
        flavoring.AddRolls(GameStash.RollsOnPlate);
        flavoring.SetFlavorings(commonSpice, specialRewardSpice);
        StartCoroutine(flavoring.PrepareFlavoring());
    }

    public void Clear()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Once every spice is back in its place, the phase is done.
    /// </summary>
    private void Update()
    {
        if (!isCompleted && flavoring.IsCompleted)
        {
            isCompleted = true;
            StartCoroutine(PrepareFlavoring());
        }
    }

    public IEnumerator PrepareFlavoring() 
    {
        // Waits until something subscribes, then raises OnComplete once. Subscribers added later
        // are missed.
        yield return new WaitUntil(() => SprinklingPhase.OnComplete != null);
        SprinklingPhase.OnComplete();
    }
}
