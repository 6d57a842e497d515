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
    /// A link of this shape: its collider size is collisionShape's position, its thickness xz; a
    /// tube lays one each step of travel, up to counts, and a link dragged lagDeleted off its
    /// place is trimmed, falling by fallingSpeed / 100.
    /// </summary>
    public Transform collisionShape;
    public float step = 0.1f;
    public int counts = 20;
    public float lagDeleted = 0.5f;
    public int fallingSpeed = 10;
    public float xz = 1f;
    public float linearLimit;

    /// <summary>
    /// Inspector button; the method is private and meant to be run from the editor.
    /// </summary>
    [Button]
    private void CalculateBounds()
    {
        bounds = new Bounds(transform.position, Vector3.zero);
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
            bounds.Encapsulate(renderer.bounds);
        lenght = bounds.size.z;
    }
}
