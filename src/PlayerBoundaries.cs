using UnityEngine;

/// <summary>
/// The edges of the play field. While the mechanic zone is used, positions keep to the zone at the
/// right or left edge.
/// </summary>
public class PlayerBoundaries : Singleton<PlayerBoundaries>
{
    [SerializeField] private float edgeLeft;
    [SerializeField] private float edgeRight;
    [SerializeField] private float edgeBottom;
    [SerializeField] private float edgeTop;
    [SerializeField] private float mechanicZoneWidth;

    private bool isRight;

    public float EdgeRight => edgeRight;
    public bool UseMechanicZone { get; set; } = true;

    public void SetIsRight(bool isRight)
    {
        this.isRight = isRight;
    }

    public void ClampPosition(ref Vector2 position)
    {
        float left = UseMechanicZone && isRight ? edgeRight - mechanicZoneWidth : edgeLeft;
        float right = UseMechanicZone && !isRight ? edgeLeft + mechanicZoneWidth : edgeRight;
        position.x = Mathf.Clamp(position.x, left, right);
        position.y = Mathf.Clamp(position.y, edgeBottom, edgeTop);
    }
}
