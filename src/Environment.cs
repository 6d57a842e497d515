/*
 * Singleton that builds and recolours the level backdrop. Prepare creates a wall at grid cell
 * (0,0), a table at (0,-1) and four more tables at y 1 to 4, each placed through GetPosition, and
 * then applies the default colours. DoColorA and DoColorB tween one colour while holding the
 * other, replacing any running tween of the same colour. Each tween step recolours the matching
 * renderers and then stores the new value, so the next step matches against it. Parts are tracked
 * in a list used for lookup by anchor and for Clear.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class Environment : Singleton<Environment> 
{
    [SerializeField] private Vector2 gridScale;
    public Vector2 GridScale { get => gridScale; }

    /// <summary>
    /// Filled by CreatePart and emptied by Clear. Lookups scan it in order and return the first
    /// match.
    /// </summary>
    private List<EnvironmentObject> parts = new List<EnvironmentObject>();
    public List<EnvironmentObject> Parts { get => parts; }

    [SerializeField] private Color defaultColorA;
    public Color ColorA { get => defaultColorA; }

    [SerializeField] private Color defaultColorB;
    public Color ColorB { get => defaultColorB; }

    [SerializeField] float fogLenght;
    [SerializeField] float fogPosition;

    private Tweener colorATweener;
    private Tweener colorBTweener;

    public void Prepare()
    {
        CreatePart(Vector3Int.zero, GameManager.Instance.CurrentLevelData.environmentData.GetWall());
        CreatePart(new Vector3Int(0, -1, 0), GameManager.Instance.CurrentLevelData.environmentData.GetTable());

        for (var i = 0; i < 4; ++i)
        {
            CreatePart(new Vector3Int(0, 1 + i, 0),
                GameManager.Instance.CurrentLevelData.environmentData.GetTable());
        }

        UpdateColors(defaultColorA, defaultColorB);
    }

    public void DoColorA(Color color, float duration)
    {
        if (colorATweener != null)
        {
            // Killing the previous tween stops two tweens from writing defaultColorA at once.
            colorATweener.Kill();
        }
        colorATweener = DOTween.To(() => defaultColorA, value =>
        {
            // Recolouring runs before the field is updated, because UpdateColors matches renderers
            // against the stored colour.
            UpdateColors(value, defaultColorB);
            defaultColorA = value;
        }, color, duration);
    }

    public void DoColorB(Color color, float duration)
    {
        if (colorBTweener != null)
        {
            colorBTweener.Kill();
        }
        colorBTweener = DOTween.To(() => defaultColorB, value =>
        {
            UpdateColors(defaultColorA, value);
            defaultColorB = value;
        }, color, duration);
    }

    /// <summary>
    /// In the editor this reapplies the stored colours, so renderers that already match them keep
    /// their colour.
    /// </summary>
    void OnValidate()
    {
        UpdateColors(defaultColorA, defaultColorB);
    }

    /// <summary>
    /// Only renderers whose colour exactly matches the current A or B are recoloured, to the given
    /// A or B.
    /// </summary>
    private void UpdateColors(Color colorA, Color colorB)
    {
        foreach (EnvironmentObject part in parts)
        {
            var renderers = part.GetComponentsInChildren<Renderer>();
            foreach (var renderer in renderers)
            {
                Color c = renderer.material.color;
                if (c == defaultColorA || c == defaultColorB)
                {
                    renderer.sharedMaterial.color = c == defaultColorA ? colorA : colorB;
                }
            }
        }
    }

    public void Clear()
    {
        foreach (var part in parts)
            Destroy(part.gameObject);

        // Each part is destroyed before the list is emptied. Destroy takes effect at the end of
        // the frame.
        parts.Clear();
    }

    protected override void Setup()
    {
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(new Vector3(0f, (gridScale.y / 2), 0f), 0.3f);
        Gizmos.DrawWireSphere(new Vector3(0f, -(gridScale.y / 2), 0f), 0.3f);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(new Vector3((gridScale.x / 2), 0f, 0f), 0.3f);
        Gizmos.DrawWireSphere(new Vector3(-(gridScale.x / 2), 0f, 0f), 0.3f);
        Gizmos.DrawWireSphere(Vector3.zero, 0.3f);
    }

    public Vector3 GetPosition(Vector3Int position)
    {
        // Non-zero cells are placed at half the grid size plus one per step. Example: with
        // gridScale.x 10, x 2 gives 5·2+2 = 12 and x -1 gives -6.
        var posX = position.x == 0 ? 0 : (gridScale.x / 2) * position.x + position.x;
        var posY = position.y == 0 ? 0 : (gridScale.y / 2) * position.y + position.y;

        return new Vector3(posX, posY, 0f);
    }

    public EnvironmentObject CreatePart(Vector3Int position, GameObject prefab)
    {
        // The prefab must carry EnvironmentObject. Setting AnchorPosition moves the part to its
        // grid position straight away.
        var part = Instantiate(prefab, transform).GetComponent<EnvironmentObject>();
        part.AnchorPosition = position;
        parts.Add(part);

        return part;
    }

    public int CurrentPosition 
    { 
        get; 
        private set; 
    }

    public void MoveNext(int direction)
    {
        // This only changes the counter; no part is moved.
        CurrentPosition += direction;
    }

    public EnvironmentObject FindPart(Vector3Int position)
    {
        return parts.Find((x) => x.AnchorPosition == position);
    }

    public bool HasPart(Vector3Int position)
    {
        // Same in-order search as FindPart.
        return parts.Find((x) => x.AnchorPosition == position) != null;
    }
}
