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

    public ExtruderShape MiddleShape
    {
        get
        {
            return null;
        }
    }

    public ExtruderShape FirstShape
    {
        get
        {
            return null;
        }
    }

    public ExtruderShape LastShape
    {
        get
        {
            return null;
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
