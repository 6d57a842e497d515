/*
 * A ScriptableObject asset holding a noodle's cross-section outline along with its rendering and
 * UV settings. Editor buttons fill segmentPoints as a circle of N points, as a square, or from a
 * mesh's vertices. Cirlce clears and refills the existing list, while Square and GenerateFromMesh
 * replace it with a new list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "NoodleData", menuName = "Noodle/NoodleData")]
public class NoodleData : ScriptableObject
{
    public float segmentRadius;
    public float segmentLenght;
    /// <summary>
    /// 2D outline of the cross-section.
    /// </summary>
    public List<Vector2> segmentPoints;

    public Material material;
    public Material liquidMaterial;
    public Texture2D texture;
    public Texture2D fillingTexture;

    public Vector2 uvScale;
    public float uvAnchor;
    public bool normalizeV;
    [SerializeField]
    private Mesh mesh;

    [Button]
    public void Cirlce(int countSegment)
    {
        segmentPoints.Clear();

        for (int octavePoint = 0; octavePoint < countSegment; octavePoint++)
        {
            float currentAngle = ((float)octavePoint / countSegment) * Mathf.PI * 2;

            segmentPoints.Add(new Vector2(Mathf.Cos(currentAngle) * segmentRadius, Mathf.Sin(currentAngle) * segmentRadius));
        }
    }

    [Button]
    public void Square(Vector2 size)
    {
        segmentPoints.Clear();

        // size is a half-extent. The corners start at top-right and go counterclockwise.
        segmentPoints = new List<Vector2>
        {
            new Vector2(size.x, size.y),
            new Vector2(-size.x, size.y),
            new Vector2(-size.x, -size.y),
            new Vector2(size.x, -size.y)
        };
    }

    [Button]
    public void GenerateFromMesh()
    {
        // Requires the mesh field to be assigned.
        Vector3[] meshVertices = mesh.vertices;
        float[] anglesAndDistances = new float[meshVertices.Length];

        for (int point = 0; point < meshVertices.Length; point++)
        {

            // Atan2(x, y) measures the angle from the y axis, with the usual argument order
            // swapped.
            float currentAngle = Mathf.Atan2(meshVertices[point].x, meshVertices[point].y) * Mathf.Rad2Deg;
            int nextIndex = (point + 1) % meshVertices.Length;
            int panicButton = 0;
            float distance = 0;

            // Sums edge lengths forward in vertex order until reaching a vertex at exactly the
            // same angle, or after more than vertex-count steps. If the next vertex already
            // matches, the distance is 0.
            while (currentAngle != Mathf.Atan2(meshVertices[nextIndex].x, meshVertices[nextIndex].y) * Mathf.Rad2Deg)
            {
                if (panicButton > meshVertices.Length)
                    break;

                distance += (meshVertices[nextIndex] - meshVertices[(nextIndex - 1 + meshVertices.Length) % meshVertices.Length]).magnitude;

                nextIndex = (nextIndex + 1) % meshVertices.Length;
                panicButton++;
            }

            anglesAndDistances[point] = distance;
        }

        // Slot 0 keeps the largest distance and slot 1 the previous largest; lattestIndexes[1]
        // records the vertex after the one with the largest distance. Ties keep the first.
        float[] segmentLenghts = new float[] { 0, 0 };

        int[] lattestIndexes = new int[2] { 0, 0 };
        for (int point = 0; point < meshVertices.Length; point++)
        {
            if (anglesAndDistances[point] > segmentLenghts[0])
            {
                segmentLenghts[1] = segmentLenghts[0];
                segmentLenghts[0] = anglesAndDistances[point];


                lattestIndexes[1] = (point + 1) % meshVertices.Length;
            }
        }

        float previusAngle = 0;

        int lastIndex = 0;

        segmentPoints = new List<Vector2>();
        // With 10 vertices and lattestIndexes[1] = 3, the loop stops before point 8.
        for (int point = 1; point < Mathf.Min(meshVertices.Length, meshVertices.Length + 1 - lattestIndexes[1]); point++)
        {
            float currentAngle = Mathf.Atan2(meshVertices[point].x, meshVertices[point].y) * Mathf.Rad2Deg;

            // Consecutive vertices at the same angle are skipped. Since previusAngle starts at 0,
            // a vertex at angle 0 at point 1 is skipped as well.
            if (currentAngle == previusAngle)
            {
                continue;
            }
            else
            {
                previusAngle = currentAngle;

                int illegalIterationBreaker = 0;
                float currentDistance = meshVertices[point].magnitude + (meshVertices[point] - meshVertices[point - 1]).magnitude;
                // The threshold is the longest distance × (1 - uvAnchor). A longest distance of 8
                // with uvAnchor 0.25 gives 6.
                if (currentDistance > (segmentLenghts[0] * (1 - uvAnchor)))
                {
                    currentDistance = meshVertices[point].magnitude;
                    while (currentDistance < (segmentLenghts[0] * (1 - uvAnchor)))
                    {
                        if (illegalIterationBreaker > meshVertices.Length)
                            break;

                        currentDistance += (meshVertices[point] - meshVertices[(point - 1 + meshVertices.Length) % meshVertices.Length]).magnitude;


                        // The inner walk advances the outer loop's counter itself; the line after
                        // it steps back one vertex.
                        point = (point + 1) % meshVertices.Length;
                        illegalIterationBreaker++;
                    }
                    point = (point - 1 + meshVertices.Length) % meshVertices.Length;
                }

                // Until the first point is added, points that fall short of the threshold are
                // dropped.
                if ((currentDistance < segmentLenghts[0] * (1 - uvAnchor)) && segmentPoints.Count == 0)
                {
                    continue;
                }

                segmentPoints.Add(new Vector2(meshVertices[point].x, meshVertices[point].y));

            }
        }

        // lastIndex is 0, so this appends vertex 0 once to close the outline.
        for (int closingPoint = lastIndex; closingPoint > -1; closingPoint--)
            segmentPoints.Add(new Vector2(meshVertices[(closingPoint) % meshVertices.Length].x, meshVertices[(closingPoint) % meshVertices.Length].y));
    }
}
