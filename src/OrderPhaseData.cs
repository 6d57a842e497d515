using UnityEngine;

/// <summary>
/// The order's serving: the order phase and the client's second and third plates.
/// </summary>
public class OrderPhaseData : MonoBehaviour
{
    [SerializeField] private OrderPhase orderPhase;
    [SerializeField] private GameObject secondPlateObject;
    [SerializeField] private GameObject thirdPlateObject;

    public OrderPhase OrderPhase => orderPhase;
    public GameObject SecondPlateObject => secondPlateObject;
    public GameObject ThirdPlateObject => thirdPlateObject;
}
