using UnityEngine;

/// <summary>
/// The tutorial hint: one sprite shown at a point of the world, beside its pointer.
/// </summary>
public class Tutorial : Singleton<Tutorial>
{
    public enum PositionType
    {
        Left,
        Right
    }

    public enum TutorialType
    {
        None,
        Rubbing
    }

    /// <summary>
    /// The phase whose tutorial is being shown, None when no tutorial is.
    /// </summary>
    public static TutorialType SelectOrderPhaseType { get; set; }

    [SerializeField] private SpriteRenderer spriteRenderer;

    public void SetOnlySprite(float x, float y, PositionType positionType, Sprite sprite)
    {
        spriteRenderer.sprite = sprite;
        spriteRenderer.transform.localScale = new Vector3(positionType == PositionType.Right ? -1f : 1f, 1f, 1f);
        spriteRenderer.transform.position = new Vector3(x, y, spriteRenderer.transform.position.z);
        spriteRenderer.gameObject.SetActive(true);
    }

    public void OffSprite()
    {
        spriteRenderer.gameObject.SetActive(false);
    }
}
