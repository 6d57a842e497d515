using UnityEngine;

/// <summary>
/// Shape piece with its bounds, length and two pairs of bone transforms.
/// </summary>
public class ExtruderShape : MonoBehaviour
{
    [SerializeField]
    public Bounds bounds;
    [SerializeField]
    public float lenght;
    [SerializeField]
    public Transform boneA;
    [SerializeField]
    public Transform boneAA;
    [SerializeField]
    public Transform boneB;
    [SerializeField]
    public Transform boneBB;

    /// <summary>
    /// Inspector button; the method is private and meant to be run from the editor.
    /// </summary>
    [Button]
    private void CalculateBounds()
    {
    }
}
