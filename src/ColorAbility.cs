/*
 * Stores a color given by Launch and exposes it read-only.
 */
using UnityEngine;

public class ColorAbility : MonoBehaviour
{
    private Color _color;

    public void Launch(Color color)
    {
        _color = color;
    }

    public Color Color => _color;
}
