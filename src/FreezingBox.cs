using UnityEngine;

/// <summary>
/// The box the cooked noodles go into: it holds the noodle phase that fills it.
/// </summary>
public class FreezingBox : MonoBehaviour
{
    public GameObject noodlesPhase;
}
