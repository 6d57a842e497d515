/*
 * Draws a bounds box as debug lines that stay for the given duration.
 */
using UnityEngine;

/// <summary>
/// Debug drawing of shapes.
/// </summary>
public static class DebugExtension
{
    /// <summary>
    /// Draws the twelve edges of the bounds.
    /// </summary>
    public static void DrawBounds(Bounds bounds, Color color, float duration)
    {
        Vector3 min = bounds.min;
        Vector3 max = bounds.max;
        // Bits 1, 2, 4 of i pick max x, y, z; each corner joins only corners with one more bit
        // set, so each edge is drawn once.
        for (int i = 0; i < 8; i++)
        {
            Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
            for (int axis = 1; axis < 8; axis <<= 1)
            {
                if ((i & axis) == 0)
                {
                    int j = i | axis;
                    Debug.DrawLine(corner, new Vector3((j & 1) == 0 ? min.x : max.x, (j & 2) == 0 ? min.y : max.y, (j & 4) == 0 ? min.z : max.z), color, duration);
                }
            }
        }
    }
}
