/*
 * Asset holding one present's type and prefab, with the type exposed read-only through
 * PresentType.
 */
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu]
public class Present : SerializedScriptableObject
{
    public enum PresentTypes
    {
        None,
        Mechanic,
        Knife
    }

    [SerializeField] private PresentTypes presentTypes;
    [Header("Not to change")] public GameObject presentPrefab;

    public PresentTypes PresentType => presentTypes;
}
