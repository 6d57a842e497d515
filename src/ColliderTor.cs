/*
 * Holds axis, radius, thickness and segment count values, with Generate exposed as an Inspector
 * button.
 */
using EasyButtons;
using UnityEngine;

public class ColliderTor : MonoBehaviour
{
    [SerializeField] private Vector3 axis;
    [SerializeField] private float radius;
    [SerializeField] private float thickness;
    [SerializeField] private int countSegments;

    [Button]
    public void Generate()
    {
    }
}
