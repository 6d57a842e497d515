/*
 * Environment piece that stores its grid anchor and moves itself to the world position its parent
 * Environment computes, whenever the anchor is assigned.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class EnvironmentObject : MonoBehaviour
{
    [SerializeField] private Vector3Int anchorPosition;
    private Environment parentEnvironment;
    public Environment ParentEnvironment
    {
        get
        {
            // The parent Environment is looked up once and cached. With none above this object,
            // UpdatePosition throws.
            if (parentEnvironment == null)
                parentEnvironment = GetComponentInParent<Environment>();
            return parentEnvironment;
        }
    }

    public Vector3Int AnchorPosition
    {
        get
        {
            return anchorPosition;
        }
        set
        {
            anchorPosition = value;
            UpdatePosition();
        }
    }

    public void UpdatePosition()
    {
        transform.position = ParentEnvironment.GetPosition(anchorPosition);
    }
}
