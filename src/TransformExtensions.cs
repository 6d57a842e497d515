using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Puts the transform where the target is, turned as it is.
    /// </summary>
    public static void PlaceAt(this Transform transform, Transform target)
    {
        transform.SetPositionAndRotation(target.position, target.rotation);
    }

    public static Vector3 GlobalScale(this Transform transform)
    {
        return transform.lossyScale;
    }

    /// <summary>
    /// Sets the local scale that gives this world scale under the current parent.
    /// </summary>
    public static void GlobalScale(this Transform transform, Vector3 globalScale)
    {
        Vector3 parentScale = transform.parent != null ? transform.parent.lossyScale : Vector3.one;
        transform.localScale = new Vector3(globalScale.x / parentScale.x, globalScale.y / parentScale.y, globalScale.z / parentScale.z);
    }
}
