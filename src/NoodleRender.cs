/*
 * Builds a tube mesh every frame from the chains of a NoodlePhysic. Each unbroken chain adds one
 * ring of five vertices at its position and rotation, sized by its strip value, and each ring's
 * triangles reach forward to the next ring's vertices. Vertices are stored in the physics object's
 * local space, and the finished lists are copied into one reused Mesh on the MeshFilter. Start
 * must run before LateUpdate, since it creates the lists and finds the filter.
 */
using PathCreation;
using System.Collections.Generic;
using UnityEngine;

public class NoodleRender : MonoBehaviour
{
    [SerializeField]
    private NoodlePhysic noodlePhysic;

    private VertexPath vertexPath;

    private BezierPath bezierPath;

    private Mesh mesh;

    private List<Vector3> vertices;

    private List<int> triangles;

    private List<Vector3> normals;

    private List<Vector3> uvs;

    private MeshRenderer meshRenderer;
    private MeshFilter meshFilter;

    public void Start()
    {
        vertices ??= new List<Vector3>();
        triangles ??= new List<int>();
        uvs ??= new List<Vector3>();
        normals ??= new List<Vector3>();
        mesh ??= new Mesh();

        meshFilter = GetComponent<MeshFilter>();

        meshRenderer = GetComponent<MeshRenderer>();
    }

    public void RenderNoodle()
    {
    }

    private void LateUpdate()
    {
        if (noodlePhysic.chains == null)
            return;
        if (noodlePhysic.chains.Count < 1)
            return;

        vertices.Clear();
        triangles.Clear();
        normals.Clear();
        uvs.Clear();

        var unbrokenChains = noodlePhysic.chains.FindAll(chain => !chain.isBroken);

        foreach (var chain in unbrokenChains)
        {
            AddRing(chain.transform.position, chain.transform.rotation, 5, chain.data.strip);
        }
        // The last ring has no next ring to join, so its triangles are dropped.
        if (unbrokenChains.Count > 0)
            triangles.RemoveRange(triangles.Count - 6 * 5, 6 * 5);

        mesh.Clear();
        mesh.name = "Mesh";

        mesh.vertices = vertices.ToArray();
        mesh.normals = normals.ToArray();
        mesh.uv = uvs.ConvertAll(input => new Vector2(input.x, input.y)).ToArray();
        mesh.triangles = triangles.ToArray();

        meshFilter.mesh = mesh;
    }

    public void AddRing(Vector3 position, Quaternion rotation, int count, float radius)
    {
        for (int i = 0; i < count; i++)
        {
            // Integer division spaces the vertices 360/(count-1) degrees apart. With count 5 that
            // is 90, giving 0, 90, 180, 270 and 360, so the last vertex repeats the first position
            // as a seam with its own u value.
            float radian = Mathf.Deg2Rad * ((float)i * (360 / (count - 1)));

            var normal = rotation * new Vector3(Mathf.Cos(radian), 0, Mathf.Sin(radian));

            vertices.Add(noodlePhysic.transform.InverseTransformPoint(position + normal * radius));

            normals.Add(normal);

            // Each vertex adds two triangles that join it and its neighbour v to the same pair one
            // ring ahead (index + count). Vertex 0 pairs with the ring's last vertex instead of
            // the one before it. That makes 6 indices per vertex and 30 per five-vertex ring.
            int v = (i == 0) ? count - 1 : -1;
            triangles.AddRange(new[] { vertices.Count - 1, vertices.Count - 1 + count, vertices.Count - 1 + v });
            triangles.AddRange(new[] { vertices.Count - 1 + v, vertices.Count - 1 + count, vertices.Count - 1 + count + v });

            uvs.Add(Vector2.right * i);
        }
    }

    private void OnDrawGizmos()
    {
        if (noodlePhysic.chains == null)
            return;

        var unbrokenChains = noodlePhysic.chains.FindAll(chain => !chain.isBroken);

        foreach (var chain in unbrokenChains)
        {
            Gizmos.color = chain.isFreeze ? Color.cyan : Color.magenta;

            if (chain.data.segmentCount < 2)
            {
                Gizmos.DrawSphere(noodlePhysic.transform.position, chain.data.strip);
            }
            else
            {
                Gizmos.DrawSphere(chain.strip.leftTail.position, chain.data.strip);
                Gizmos.DrawSphere(chain.strip.rightTail.position, chain.data.strip);
            }
        }
    }

    /// <summary>
    /// Quadratic Bézier point: at t = 0.5 it gives 0.25·p0 + 0.5·p1 + 0.25·p2.
    /// </summary>
    public Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
    {
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        Vector3 p = uu * p0;
        p += 2 * u * t * p1;
        p += tt * p2;

        return p;
    }
}
