using UnityEngine;

namespace TalreLin.Tycoon
{
    /// <summary>
    /// Bends a flat strip around the y axis: x becomes the arc length on a circle of the radius and
    /// z is added to the radius.
    /// </summary>
    public static class NormalRollOperation
    {
        public static void FitRollsurface(Mesh mesh, float radius, Vector3 scale)
        {
            Vector3[] vertices = mesh.vertices;
            for (int i = 0; i < vertices.Length; i++)
            {
                float angle = vertices[i].x * scale.x / radius;
                float r = radius + vertices[i].z * scale.z;
                vertices[i] = new Vector3(Mathf.Cos(angle) * r, vertices[i].y * scale.y, Mathf.Sin(angle) * r);
            }
            mesh.vertices = vertices;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
    }
}
