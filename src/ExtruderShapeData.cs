using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Adds a create-menu entry so shape assets can be made from the project window.
/// </summary>
[CreateAssetMenu(fileName = "ExtruderShapeData", menuName = "Telvarel/Shape", order = 1)]
public class ExtruderShapeData : ScriptableObject
{
    public ShapeType shapeType;
    /// <summary>
    /// List of shape prefabs; the first, middle and last accessors below expose ExtruderShape
    /// pieces.
    /// </summary>
    public List<GameObject> shapes;
    public AnimationCurve lenghtShape;
    public PhysicMaterial physicMaterial;
    public GameObject _spawnEffect;
    public GameObject _createShapeEffect;
    public Material _hotPlateMaterial;
    private int index;
    /// <summary>
    /// The nigiri part (NigiriFinalPart.SMALLEST..BIGGEST) of each plate, by plate order, written
    /// when the nigiri level is scored and read by the serving.
    /// </summary>
    public List<int> nigiriParts = new List<int>();

    /// <summary>
    /// The shape's extrusion: where its end lies from its start.
    /// </summary>
    public ShapeSpan data = new ShapeSpan();

    [System.Serializable]
    public class ShapeSpan
    {
        public Vector3 To;
    }

    /// <summary>
    /// The shapes between the first and the last, in turn; a list of one or two has only its first.
    /// </summary>
    public ExtruderShape MiddleShape
    {
        get
        {
            if (shapes.Count < 3)
                return FirstShape;
            return shapes[1 + index++ % (shapes.Count - 2)].GetComponent<ExtruderShape>();
        }
    }

    public ExtruderShape FirstShape
    {
        get
        {
            return shapes[0].GetComponent<ExtruderShape>();
        }
    }

    public ExtruderShape LastShape
    {
        get
        {
            return shapes[shapes.Count - 1].GetComponent<ExtruderShape>();
        }
    }

    /// <summary>
    /// Material kind of the tube; the order of names sets their integer values, so add new ones at
    /// the end to keep saved assets valid.
    /// </summary>
    public enum ShapeType
    {
        LightRice,
        DarkRice,
        Rainbow,
        Colgate,
        Hay,
        Poop
    }
}
