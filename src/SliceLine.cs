/*
 * Builds a procedural ribbon mesh along a list of trail points and bursts particles where the
 * trail is cut. Prepare or AddPosition fill the point list and Cut removes one point; each ends in
 * Rebuild, which reorients the points through UpdatePoints, regenerates the shared vertex, uv and
 * triangle lists and uploads them. Awake must run first so the mesh exists, and Prepare must
 * create the point list before AddPosition, Cut or Clear use it.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public partial class SliceLine : MonoBehaviour
{
    public float sizeY;
    public float sizeZ;
    /// <summary>
    /// Taken off every axis of a cut position in Cut, and used in Rebuild as how far each next
    /// center is pushed along the trail.
    /// </summary>
    public float offset;

    public List<Vector3> poistions;
    /// <summary>
    /// Point is a struct, so every change is made on a copy and written back by index.
    /// </summary>
    private List<Point> points;

    /// <summary>
    /// Null until Awake creates it; Rebuild returns early while it is null.
    /// </summary>
    private Mesh mesh;
    
    [SerializeField] 
    private ParticleSystem particle;

    private List<Vector3> vertices;
    private List<Vector2> uvs;
    private List<int> traingles;

    /// <summary>
    /// Whether the trail turns left at each point, from the point before it to the one after.
    /// </summary>
    private List<bool> turnLefts = new List<bool>();

    /// <summary>
    /// Hands the new mesh to this GameObject's MeshFilter, so one must be present.
    /// </summary>
    private void Awake()
    {
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        vertices = new List<Vector3>();
        uvs = new List<Vector2>();
        traingles = new List<int>();
    }

    /// <summary>
    /// Turns every point to face the next one and measures how far and which way the trail bends
    /// there.
    /// </summary>
    private void UpdatePoints()
    {
        turnLefts.Clear();
        for (var index = 0; index < points.Count; index++)
        {
            var point = points[index];
            // Neighbors are clamped to the ends: at the first point previous is the point itself,
            // at the last point next is.
            var next = points[Mathf.Min(index + 1, points.Count - 1)].position;
            var previous = points[Mathf.Max(index - 1, 0)].position;
            // With both neighbors at one spot the rotation is left as it was. The -90° turn about
            // Y makes the local X axis point along the trail and local Z across it.
            if (next != previous)
                point.rotation = Quaternion.LookRotation(next - previous) * Quaternion.Euler(0, -90, 0);
            // Negative y of the cross product of the incoming and outgoing segments means a left
            // turn. E.g. previous (0,0,0), point (0,0,1), next (-1,0,1): (0,0,1)×(-1,0,0) has y =
            // -1, so left with offsetX 1. At either end one segment is zero and turn is 0.
            var turn = Vector3.Cross(point.position - previous, next - point.position).y;
            point.offsetX = Mathf.Abs(turn);
            turnLefts.Add(turn < 0);
            points[index] = point;
        }
    }

    /// <summary>
    /// Bursts the cut's particles where the trail is split.
    /// </summary>
    private void SplitPoint(Point point)
    {
        // Moves the one shared particle system to the point and emits ten particles there.
        particle.transform.position = point.position;
        particle.Emit(10);
    }



    public float GetClosestDistanceAlongPath(Vector3 point)
    {
        return 0;
    }
    
    [Button]
    public void Prepare(float width)
    {
        points = new List<Point>();

        // One point per sample of the player's baked width curve, all at this transform, so
        // UpdatePoints keeps their rotation. Half-height is sizeY × sample × width, e.g. 0.5 × 0.8
        // × 2 = 0.8.
        for (var index = 0 ; index < SlicePlayer.SingletonStatic.cutWidthsCurveBaked.Length; index++)
            points.Add(new Point()
            {
                position = transform.position,
                rotation = transform.rotation,
                sizeY = sizeY * SlicePlayer.SingletonStatic.cutWidthsCurveBaked[index] * width,
                sizeZ = sizeZ
            });
        
        Rebuild();
    }
    
    [Button]
    public void Test()
    {
        // Stops this component, sets the emission rate to zero and removes living particles; the
        // emission module writes through to the system.
        enabled = false;
        var emission = particle.emission;
            
        emission.rateOverTime = 0.0f;
        particle.Clear();
    }

    public void Cut(Vector3 point, float threshold)
    {
        point.x -= offset;
        point.y -= offset;
        point.z -= offset;

        for (var index = 0; index < points.Count; index++)
        {
            var toPoint = points[index].position - point;
            // threshold is compared with a squared distance: 0.25 catches points within 0.5. Only
            // the first match in list order is removed.
            if (!(toPoint.sqrMagnitude < threshold)) continue;

            Dissmis(index);
            points.RemoveAt(index);
            Rebuild();
            break;
        }
    }

    public void Dissmis(int index)
    {
        // Marks both sides of the split: the removed point and, unless it is the first, the point
        // before it.
        SplitPoint(points[index]);
        if (index != 0) SplitPoint(points[index - 1]);

        for (var i = 0; i < (index + 1) * 4; i++)
        {
            traingles[i] = i;
        }
    }

    [Button]
    private void Rebuild()
    {
        // Without an assigned mesh nothing is rebuilt, and the vertex, uv and triangle lists are
        // left untouched; without points the mesh is emptied.
        if (mesh == null) return;
        
        vertices.Clear();
        uvs.Clear();
        traingles.Clear();
        if (points.Count == 0)
        {
            mesh.Clear();
            return;
        }

        UpdatePoints();
        
        var min = new Vector3(0, -sizeY, 0);
        var max = new Vector3(0, sizeY, 0);

        // U advances 1/Count per point: with 5 points stint is 0.2 and point 2 sits at u 0.4.
        var stint = 1.0f / points.Count;

        // Starting edge pair at the first point, set back along the trail by its sizeY.
        var prevRight = points[0].position + points[0].rotation * max - points[0].rotation * new Vector3(points[0].sizeY, 0,0);
        var prevLeft = points[0].position + points[0].rotation * min - points[0].rotation * new Vector3(points[0].sizeY, 0,0);

        // Only points 1 to Count-2 get geometry; with one or two points the loop never runs and
        // the mesh keeps what it last received.
        for (int index = 1; index < points.Count - 1; index++)
        {
            // Each step appends sixteen vertices and sixteen uvs; its triangle indices are shifted
            // by this count.
            var vertexOffset = vertices.Count;

            var point = points[index];
            var nextPoint = points[index + 1];

            var dirC = point.rotation * new Vector3(1, 0, 0);
            var dirB = nextPoint.rotation * new Vector3(1, 0, 0);

            var startslicePoints = point.rotation * new Vector3(0, sizeY, sizeZ);
            var endSlicePoints = point.rotation * new Vector3(0, -sizeY, sizeZ);

            // Next point pushed forward by offset along the average of both points' trail
            // directions.
            var nextCenter = nextPoint.position + Vector3.Lerp(dirC, dirB, 0.5f) * offset;

            var center = point.position;

            var left2 = nextCenter + nextPoint.rotation * min - nextPoint.rotation * new Vector3(nextPoint.sizeY, 0);

            // The bend between the previous and current cross-trail axes, applied to the previous
            // segment around the previous point.
            var rightRot = Quaternion.FromToRotation(points[index - 1].rotation * new Vector3(0, 0, 1), point.rotation * new Vector3(0, 0, 1));

            bool hasPrevoius = index > 0;

            var perp1 = (rightRot * (point.position - points[index - 1].position)) + points[index - 1].position;
            var perp2 = (rightRot * (point.position - points[index - 1].position)) + points[index - 1].position;

            // After a left turn at the previous point the upper vertex of this pair and the next
            // is moved 0.06 along world Z.
            vertices.Add(perp2 + points[index - 1].rotation * new Vector3(0, 0, sizeZ) + (hasPrevoius && turnLefts[index - 1] ? new Vector3(0, 0, 0.06f) : new Vector3(0f, 0, 0)));
            vertices.Add(perp1 + points[index - 1].rotation * new Vector3(0, 0, -sizeZ) + (hasPrevoius && turnLefts[index - 1] ? new Vector3(0, 0, 0f) : new Vector3(0f, 0, 0f)));

            uvs.Add(new Vector2(stint * index, 0));
            uvs.Add(new Vector2(stint * index, 1));

            var right1 = perp2;
            var left1 = perp1;

            vertices.Add(prevRight + points[index - 1].rotation * new Vector3(0, 0, sizeZ) + (hasPrevoius && turnLefts[index - 1] ? new Vector3(0, 0, 0.06f) : new Vector3(0f,0, 0)));
            vertices.Add(prevLeft + points[index - 1].rotation * new Vector3(0, 0, -sizeZ) + (hasPrevoius && turnLefts[index - 1] ? new Vector3(0, 0, 0f) : new Vector3(0f,0, 0f)));

            uvs.Add(new Vector2(stint * (index - 1), 0));
            uvs.Add(new Vector2(stint * (index - 1), 1));

            // Each of the three points gets a vertex sizeY below and above it, both pushed sizeZ
            // sideways by the current point's rotation; their v spans only 0 to 0.5.
            vertices.AddRange(
                new List<Vector3>
                {
                    points[index - 1].position + endSlicePoints,
                    points[index - 1].position + startslicePoints,
                    point.position + endSlicePoints,
                    point.position + startslicePoints,
                    points[index + 1].position + endSlicePoints,
                    points[index + 1].position + startslicePoints
                });

            uvs.AddRange(
                new List<Vector2>
                {
                    new Vector2(stint * (index - 1), 0),
                    new Vector2(stint * (index - 1), 0.5f),
                    new Vector2(stint * (index), 0),
                    new Vector2(stint * (index), 0.5f),
                    new Vector2(stint * (index + 1), 0),
                    new Vector2(stint * (index + 1), 0.5f)
                });

            // Pushed toward the next center by offsetX, so sharper bends move this pair further
            // from the point.
            vertices.Add((nextCenter - center).normalized * point.offsetX + center + point.rotation * new Vector3(0, 0, -1) * sizeZ);
            vertices.Add((nextCenter - center).normalized * point.offsetX + center + point.rotation * new Vector3(0, 0, 1) * sizeZ);

            uvs.Add(new Vector2(stint * (index + 0.5f), 0));
            uvs.Add(new Vector2(stint * (index + 0.5f), 1));

            // This step's perp edge becomes the next step's previous edge.
            prevRight = right1;
            prevLeft = left1;

            vertices.Add(left2 + nextPoint.rotation * new Vector3(0, 0, sizeZ));
            vertices.Add(left2 + nextPoint.rotation * new Vector3(0, 0, -sizeZ));

            uvs.Add(new Vector2(stint * (index + 1), 0));
            uvs.Add(new Vector2(stint * (index + 1), 1));

            vertices.Add((center + nextPoint.position) * 0.5f - point.rotation * new Vector3(0, 0, sizeZ));
            vertices.Add((center + nextPoint.position) * 0.5f + point.rotation * new Vector3(0, 0, sizeZ));

            uvs.Add(new Vector2(stint * (index + 0.5f), 0));
            uvs.Add(new Vector2(stint * (index + 0.5f), 1));

            // Three quads on vertex groups 0–3, 4–7 and 8–11, each split into two triangles
            // sharing edge 1–2.
            traingles.AddRange(new List<int>
                {
                    0 + vertexOffset, 1 + vertexOffset, 2 + vertexOffset,
                    1 + vertexOffset, 3 + vertexOffset, 2 + vertexOffset,
                    4 + vertexOffset, 5 + vertexOffset, 6 + vertexOffset,
                    5 + vertexOffset, 7 + vertexOffset, 6 + vertexOffset,
                    8 + vertexOffset, 9 + vertexOffset, 10 + vertexOffset,
                    9 + vertexOffset, 11 + vertexOffset, 10 + vertexOffset
                }
            );

            // Clearing first keeps old triangle indices from being checked against the new vertex
            // array; the mesh is uploaded every step, so the last holds all.
            mesh.Clear();
            mesh.vertices = vertices.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = traingles.ToArray();

            mesh.RecalculateNormals();
        }
    }

    /// <summary>
    /// Empties the trail and its mesh.
    /// </summary>
    public void Clear()
    {
        // With no points left Rebuild empties the mesh.
        this.points.Clear();
        Rebuild();
    }

    public void AddPosition(Vector3 position)
    {
        UpdatePoints();

        var data = new Point();
        data.rotation = transform.rotation;
        data.position = position;
        // Takes base sizeY without Prepare's curve and width scaling.
        data.sizeY = sizeY;
        data.sizeZ = sizeZ;

        points.Add(data);

        Rebuild();
    }

    /// <summary>
    /// offsetX is the absolute bend from UpdatePoints; sizeY also sets how far edges are pulled
    /// back along the trail.
    /// </summary>
    public struct Point
    {
        public Vector3 position;
        public Quaternion rotation;

        public float sizeY, sizeZ;
        public float offsetX;
    }
}
