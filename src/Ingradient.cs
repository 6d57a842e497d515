/*
 * Holds an ingredient's radius and color for other code to read and spawns a given model as its
 * child. When it is selected in the editor, it draws a sphere in that color.
 */
using UnityEngine;

public class Ingradient : MonoBehaviour
{
    [SerializeField]
    private float radius;
    [SerializeField]
    private Color color;
    public float Radius => radius;
    public void Setup(Roll roll)
    {
    }

    public Color EmisionColor => color;
    public Material Mat => GetComponentInChildren<Renderer>().sharedMaterial;

    /// <summary>
    /// Puts the ingredient's model inside this one.
    /// </summary>
    public void SetIngradient(GameObject ingradient)
    {
        Instantiate(ingradient, transform);
    }
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = color;
        // The sphere size follows the object's overall world scale, not the radius field.
        Gizmos.DrawSphere(transform.position, transform.lossyScale.magnitude);
    }
}
