/*
 * Builds a box-shaped liquid mesh whose four walls and top cap rise with a fill amount, and passes
 * per-frame movement and shaking values to the renderer's material. RegenerateMesh clears the
 * shared vertex, color, UV and index lists, then rebuilds the walls and cap through GenerateWall
 * and GenerateCap. Those methods split each face into a grid of quads, AddQuad cuts each quad into
 * two triangles, and AddTriangle appends three unshared vertices with UVs chosen by the face's
 * facing. Populate must follow every regeneration to copy the lists into the mesh. Start must run
 * before any of this, because it creates the lists and the mesh.
 */
using System.Collections.Generic;
using UnityEngine;

public class LiquidBox : Filler
{
    private enum UVFacing
    {
        ToFace,
        Left,
        Up
    }

    /// <summary>
    /// Height at full fill. RegenerateMesh scales it by the fill amount, and the wall UVs divide y
    /// by it, so the texture keeps its scale as the level changes. For example, totalheight 4 at
    /// fill 0.5 gives height 2, and the top wall vertices get v = 0.5.
    /// </summary>
    [SerializeField]
    private float totalheight;
    /// <summary>
    /// Half-width of the box: it spans -sideLength to sideLength on x and z, so u runs from -1 to 1
    /// on every face.
    /// </summary>
    [SerializeField]
    private float sideLength;
    /// <summary>
    /// Number of quads along each wall's width and along both axes of the cap.
    /// </summary>
    [SerializeField]
    private int resolution;
    [SerializeField]
    private float noiseTextureScale;
    [SerializeField]
    private float noiseTextureFlowSpeed;
    /// <summary>
    /// Rebuilt on every regeneration; entry i of vertices, colors and uvs all describe the same
    /// vertex.
    /// </summary>
    private List<Vector3> vertices;
    private List<Color> colors;
    private List<Vector2> uvs;
    /// <summary>
    /// Indices into vertices, three per triangle. No vertex is shared, so each triangle's indices
    /// are consecutive.
    /// </summary>
    private List<int> trianlges;
    private Mesh mesh;
    private MeshFilter meshFilter;
    private MeshRenderer mr;

    private float height;
    /// <summary>
    /// Distance moved since the previous frame, not per second, so its value depends on the frame
    /// rate.
    /// </summary>
    public float deltaMoveAmount;
    /// <summary>
    /// Position at the previous Update. It starts as the zero vector, so the first frame's delta is
    /// the distance from the world origin.
    /// </summary>
    private Vector3 prewPos;
    public float currentShaking;

    public MeshFilter MeshFilter
    {
        get { return meshFilter; }
    }
    public MeshRenderer MR
    {
        get { return mr; }
    }

    /// <summary>
    /// Pushes the built lists into the mesh; it is cleared first and vertices are set before
    /// triangles, because Unity checks each against the other's current count.
    /// </summary>
    [Button]
    public void Populate()
    {
        mesh.Clear();
        mesh.vertices = vertices.ToArray();
        mesh.triangles = trianlges.ToArray();
        mesh.colors = colors.ToArray();
        mesh.uv = uvs.ToArray();

        mesh.RecalculateNormals();
        mesh.RecalculateTangents();
    }

    void Start()
    {
        mesh = new Mesh();
        vertices = new List<Vector3>();
        colors = new List<Color>();
        uvs = new List<Vector2>();
        trianlges = new List<int>();

        meshFilter = GetComponent<MeshFilter>();
        mr = GetComponent<MeshRenderer>();

        meshFilter.mesh = mesh;

        // Start builds a full box (fill 1).
        RegenerateMesh(1);
        height = 1;
        Populate();
    }

    public override void SetFillAmount(float amount)
    {
        RegenerateMesh(amount);
        Populate();
    }
    public override void SetShakingAmount(float amount)
    {
        currentShaking = amount;
    }
    private void Update()
    {
        deltaMoveAmount = (transform.position - prewPos).magnitude;
        prewPos = transform.position;
        MR.material.SetFloat("_Wobble", currentShaking);
        MR.material.SetFloat("_DeltaMoveAmount", deltaMoveAmount);
    }

    public void RegenerateMesh(float fillAmount)
    {
        // Each wall gets (int)height rows, so rows are about one unit tall. Height 2.7 gives 2
        // rows of 1.35; a height below 1 gives 0 rows and no walls, leaving only the cap.
        height = totalheight * fillAmount;

        vertices.Clear();
        colors.Clear();
        uvs.Clear();
        trianlges.Clear();

        // Each wall runs from a bottom corner to the diagonally opposite top corner. This wall
        // keeps x at -sideLength and spans z, which is why it uses z for u.
        GenerateWall(new Vector3(-sideLength, 0, -sideLength), new Vector3(-sideLength, height, sideLength), new Vector2Int(resolution, (int)height), UVFacing.Left);
        GenerateWall(new Vector3(-sideLength, 0, sideLength), new Vector3(sideLength, height, sideLength), new Vector2Int(resolution, (int)height), UVFacing.ToFace);
        GenerateWall(new Vector3(sideLength, 0, sideLength), new Vector3(sideLength, height, -sideLength), new Vector2Int(resolution, (int)height), UVFacing.Left, true);
        GenerateWall(new Vector3(sideLength, 0, -sideLength), new Vector3(-sideLength, height, -sideLength), new Vector2Int(resolution, (int)height), UVFacing.ToFace, true);
        // The cap is laid in the X/Z plane at the liquid height over the whole top, its UVs taken
        // from x and z.
        GenerateCap(new Vector3(-sideLength, height, -sideLength), new Vector3(sideLength, height, sideLength), new Vector2Int(resolution, resolution), UVFacing.Up);

    }

    void GenerateWall(Vector3 downLeftPoint, Vector3 upRightPoint, Vector2Int resolution, UVFacing uvFacing, bool rewerseFacing = true)
    {
        // The wall's diagonal. On a wall that spans z, its x part is zero, so stepX is zero. stepX
        // + stepZ therefore always steps along whichever horizontal axis the wall spans, because
        // both are divided by resolution.x.
        Vector3 wallLenght = upRightPoint - downLeftPoint;

        Vector3 stepX = Vector3.right * (wallLenght.x / resolution.x);
        Vector3 stepY = Vector3.up * (wallLenght.y / resolution.y);
        Vector3 stepZ = Vector3.forward * (wallLenght.z / resolution.x);

        // Walks the grid row by row. With resolution.x 4, step 5 gives column 1, row 1.
        for (int step = 0; step < (resolution.x * resolution.y); step++)
        {
            int column = step % resolution.x;
            int row = step / resolution.x;

            // Corner order is bottom-left, bottom-right, top-left, top-right, which is the order
            // AddQuad expects.
            Vector3[] points =
            {
                 downLeftPoint + ((stepX + stepZ) * column) + stepY * row,
                 downLeftPoint + ((stepX + stepZ) * (column + 1)) + stepY * row,
                 downLeftPoint + ((stepX + stepZ) * column) + stepY * (row + 1),
                 downLeftPoint + ((stepX + stepZ) * (column + 1)) + stepY * (row + 1)
            };

            AddQuad(points, uvFacing);
        }

    }
    void GenerateCap(Vector3 downLeftPoint, Vector3 upRightPoint, Vector2Int resolution, UVFacing uvFacing, bool rewerseFacing = true)
    {
        Vector3 wallLenght = upRightPoint - downLeftPoint;

        Vector3 stepX = Vector3.right * (wallLenght.x / resolution.x);
        // The cap has no y extent, so stepY is zero and unused; its rows advance along z instead.
        Vector3 stepY = Vector3.up * (wallLenght.y / resolution.y);
        Vector3 stepZ = Vector3.forward * (wallLenght.z / resolution.x);

        for (int step = 0; step < (resolution.x * resolution.y); step++)
        {
            int column = step % resolution.x;
            int row = step / resolution.x;

            // Corners lie in the x/z plane at the start point's y, in the same order as a wall
            // quad.
            Vector3[] points =
            {
                 downLeftPoint + (stepX * column) + stepZ * row,
                 downLeftPoint + (stepX * (column + 1)) + stepZ * row,
                 downLeftPoint + (stepX * column) + stepZ * (row + 1),
                 downLeftPoint + (stepX * (column + 1)) + stepZ * (row + 1)
            };

            AddQuad(points, uvFacing);
        }

    }

    void AddQuad(Vector3[] points, UVFacing uvFacing)
    {
        // Splits the quad along the diagonal between corners 1 and 2, listing both triangles in
        // the same winding order so they face the same way.
        AddTriangle(new Vector3[] { points[2], points[1], points[0] }, uvFacing);
        AddTriangle(new Vector3[] { points[3], points[1], points[2] }, uvFacing);
    }
    void AddTriangle(Vector3[] points, UVFacing uvFacing)
    {
        Vector2[] uvPoints = new Vector2[3];

        switch (uvFacing)
        {
            case UVFacing.ToFace:
                // Front and back walls span x, so u comes from x.
                uvPoints[0] = new Vector2(points[0].x / sideLength, points[0].y / totalheight);
                uvPoints[1] = new Vector2(points[1].x / sideLength, points[1].y / totalheight);
                uvPoints[2] = new Vector2(points[2].x / sideLength, points[2].y / totalheight);
                break;

            case UVFacing.Left:
                uvPoints[0] = new Vector2(points[0].z / sideLength, points[0].y / totalheight);
                uvPoints[1] = new Vector2(points[1].z / sideLength, points[1].y / totalheight);
                uvPoints[2] = new Vector2(points[2].z / sideLength, points[2].y / totalheight);
                break;

            // Used for Up, which is the cap; u and v come from x and z.
            default:
                uvPoints[0] = new Vector2(points[0].x / sideLength, points[0].z / sideLength);
                uvPoints[1] = new Vector2(points[1].x / sideLength, points[1].z / sideLength);
                uvPoints[2] = new Vector2(points[2].x / sideLength, points[2].z / sideLength);
                break;
        }

        // Read before adding, so the new indices point at the three vertices about to be appended.
        // After 6 vertices, the next triangle is 6, 7, 8.
        int startIndex = vertices.Count;

        vertices.AddRange(points);
        uvs.AddRange(uvPoints);
        colors.AddRange(new Color[] { Color.white, Color.white, Color.white });

        trianlges.AddRange(new int[] { startIndex, startIndex + 1, startIndex + 2 });
    }
}
