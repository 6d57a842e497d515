/*
 * Sets the Gizmos matrix and color for the length of a using block, and Dispose puts back the
 * previous values. DrawPoint draws a small cross marker.
 */
using UnityEngine;

/// <summary>
/// Implementation of wire utils for scene viewport
/// </summary>
public struct GizmosScope : System.IDisposable
{
    private Matrix4x4 m_Matrix;
    private Color m_Color;

    /// <summary>
    /// Saves the current gizmo state before overwriting it. Scopes that are nested and disposed in
    /// reverse order unwind back to the original state.
    /// </summary>
    public GizmosScope(Matrix4x4 matrix, Color color)
    {
        this.m_Matrix = Gizmos.matrix;
        this.m_Color = Gizmos.color;

        Gizmos.color = color;
        Gizmos.matrix = matrix;
    }

    public GizmosScope(Matrix4x4 matrix)
    {
        this.m_Matrix = Gizmos.matrix;
        this.m_Color = Gizmos.color;

        Gizmos.color = Color.white;
        Gizmos.matrix = matrix;
    }

    public void Dispose()
    {
        Gizmos.color = this.m_Color;
        Gizmos.matrix = this.m_Matrix;
    }

    public static void DrawPoint(Vector3 position, float size)
    {
        // Each line is size long and centred on position, one along each axis, and all of them are
        // transformed by the current Gizmos.matrix.
        Gizmos.DrawLine(position + Vector3.up * (size / 2f), position - Vector3.up * (size / 2f));
        Gizmos.DrawLine(position + Vector3.right * (size / 2f), position - Vector3.right * (size / 2f));
        Gizmos.DrawLine(position + Vector3.forward * (size / 2f), position - Vector3.forward * (size / 2f));
    }
}
