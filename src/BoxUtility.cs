using System.Collections.Generic;
using UnityEngine;

public static class BoxUtility
{
    /// <summary>
    /// Triangles of one wall of a box, and the material it is drawn with.
    /// </summary>
    public class Wall : List<int>
    {
        public int materialIndex;
    }

    /// <summary>
    /// Makes the box's six walls (right, left, top, bottom, front, back), the box scaled about its
    /// lower corner; their vertices go to box.vertices, numbered from 0, with uvs stretched over a face or
    /// left at zero as each pair's mode says.
    /// </summary>
    public static Wall[] CreateWalls(Aabb box, SliceRender.Side.UvMode rightLeft, SliceRender.Side.UvMode topBottom, SliceRender.Side.UvMode frontBack, Vector3 scale)
    {
        Vector3 a = box.Lower, b = a + Vector3.Scale(box.Upper - box.Lower, scale);
        Vector3 C(int x, int y, int z) => new Vector3(x == 0 ? a.x : b.x, y == 0 ? a.y : b.y, z == 0 ? a.z : b.z);
        var faces = new[]
        {
            (new[] { C(1, 0, 0), C(1, 1, 0), C(1, 0, 1), C(1, 1, 1) }, rightLeft),
            (new[] { C(0, 0, 1), C(0, 1, 1), C(0, 0, 0), C(0, 1, 0) }, rightLeft),
            (new[] { C(0, 1, 0), C(0, 1, 1), C(1, 1, 0), C(1, 1, 1) }, topBottom),
            (new[] { C(1, 0, 0), C(1, 0, 1), C(0, 0, 0), C(0, 0, 1) }, topBottom),
            (new[] { C(0, 0, 0), C(0, 1, 0), C(1, 0, 0), C(1, 1, 0) }, frontBack),
            (new[] { C(1, 0, 1), C(1, 1, 1), C(0, 0, 1), C(0, 1, 1) }, frontBack)
        };
        var walls = new Wall[faces.Length];
        for (int i = 0; i < faces.Length; i++)
        {
            int start = box.vertices.Count;
            box.vertices.AddRange(faces[i].Item1);
            bool stretch = faces[i].Item2 == SliceRender.Side.UvMode.UNFACE_STRECH;
            box.uv.AddRange(stretch ? new[] { Vector2.zero, Vector2.up, Vector2.right, Vector2.one } : new Vector2[4]);
            walls[i] = new Wall { start, start + 1, start + 2, start + 2, start + 1, start + 3 };
        }
        return walls;
    }
}
