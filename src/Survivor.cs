using UnityEngine;

/// <summary>
/// The serving dish: the first of the client's plates it serves onto.
/// </summary>
public class Survivor : MonoBehaviour
{
    [SerializeField] private GameObject firstPlateObject;

    public GameObject FirstPlateObject => firstPlateObject;
}
