using UnityEngine;

/// <summary>
/// The client's order: the foods (prefabs) ordered for each of the three plates.
/// </summary>
public class OrderPhase : MonoBehaviour
{
    public GameObject[][] FoodsOfPlates { get; set; }
}
