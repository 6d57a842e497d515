using UnityEngine;

/// <summary>
/// A plate of a served dish, with its shadow.
/// </summary>
public class PlateDish : MonoBehaviour
{
    [SerializeField] private GameObject shadow;

    public GameObject Shadow => shadow;

    public Transform ShadowTransform => shadow.transform;

    public Collider Collider => GetComponent<Collider>();
}
