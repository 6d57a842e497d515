using UnityEngine;

/// <summary>
/// Aims the sprinkles: the point the pointer hits through the extra camera, and whether the
/// current batch already has its direction.
/// </summary>
public class SprinklesSpawnTrigger : Singleton<SprinklesSpawnTrigger>
{
    public bool IsDirectionAssigned { get; set; }

    public Vector3 GetHitPoint()
    {
        Ray ray = ExtraCamera.Instance.Camera.ScreenPointToRay(Input.mousePosition);
        return Physics.Raycast(ray, out RaycastHit hit) ? hit.point : transform.position;
    }
}
