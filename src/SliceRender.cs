/*
 * Builds the mesh of a cut piece. Submesh 0 is the cut surface, made as quads from either two
 * point lists or a list of chains. Later submeshes are the walls of a box from BoxUtility, each
 * given a material. Both PopulateMesh overloads reuse the same vertex, UV and triangle lists and
 * clear them at the start, so only the latest call's geometry is kept. Awake must run first, since
 * it creates the mesh and the list for submesh 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SliceRender : MonoBehaviour
{
    private Mesh mesh;
    private List<Vector3> vertices = new List<Vector3>();
    private List<Vector2> uvs = new List<Vector2>();
    /// <summary>
    /// Index lists per submesh: entry 0 is the cut surface, and later entries are the box walls.
    /// </summary>
    private List<List<int>> traingles = new List<List<int>>();
    /// <summary>
    /// Material and UV mode for each pair of box faces; the material also becomes the submesh
    /// material for positions 1 to 3.
    /// </summary>
    [SerializeField] private Side rightLeft;
    [SerializeField] private Side topBottom;
    [SerializeField] private Side frontBack;

    /// <summary>
    /// The slice's width, as the cut is built on this plane.
    /// </summary>
    public float width = 1f;

    private void Awake()
    {
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        traingles.Add(new List<int>());
    }

    /// <summary>
    /// pointsA drives the surface, while pointsB only feeds the strips built where the points cross
    /// from positive to non-positive x. Surface quads are extruded from each point down to z =
    /// -lenght.
    /// </summary>
    public void PopulateMesh(List<Vector3> pointsA, List<Vector3> pointsB, float width, float height, float lenght,
        bool useUv)
    {
        var mSharedMaterial = GetComponent<MeshRenderer>().sharedMaterials;
        vertices.Clear();
        uvs.Clear();
        // Clears each submesh list but keeps the list objects; the wall lists from the last build
        // are replaced further down.
        for (int j = 0; j < traingles.Count; j++)
        {
            traingles[j]?.Clear();
        }

        Vector2 uvLt = new Vector2(0, 0);
        Vector2 uvLb = new Vector2(0, 1);
        Vector2 uvRt = new Vector2(1, 0);
        Vector2 uvRb = new Vector2(1, 1);

        float halfWidth = width * 0.5f;


        for (int i = 0; i < pointsA.Count - 1; i++)
        {
            // Segments whose next point has positive x add nothing.
            if (pointsA[i + 1].x > 0) continue;
            // With both points at x <= 0, a quad is built from the segment down to z = -lenght and
            // wound toward the side its normal faces.
            if (pointsA[i].x <= 0)
            {
                int index = vertices.Count;
                Vector3 pLt = pointsA[i + 1];
                Vector3 pLb = new Vector3(pLt.x, pLt.y, -lenght);
                Vector3 pRt = pointsA[i];
                Vector3 pRb = new Vector3(pRt.x, pRt.y, -lenght);


                // Normal of the quad, from its top edge and its extruded side.
                Vector3 vn1 = (pLt - pRt).normalized;
                Vector3 vn2 = (pLt - pLb).normalized;
                Vector3 normal = Vector3.Cross(vn1, vn2);
                // UVs are the XZ positions scaled by width and the texture's x tiling.
                uvLt = new Vector2(pLt.x, pLt.z) * width * this.rightLeft.material.mainTextureScale.x;
                uvRt = new Vector2(pRt.x, pRt.z) * width * this.rightLeft.material.mainTextureScale.x;
                uvLb = new Vector2(pLb.x, pLb.z) * width * this.rightLeft.material.mainTextureScale.x;
                uvRb = new Vector2(pRb.x, pRb.z) * width * this.rightLeft.material.mainTextureScale.x;


                // Both branches add the same index pattern; the swapped vertex order flips the
                // winding depending on whether the normal is more than 90 degrees from -X.
                if (Vector3.Angle(Vector3.left, normal) > 90)
                {
                    vertices.Add(pLt);
                    vertices.Add(pLb);
                    vertices.Add(pRt);
                    vertices.Add(pRb);
                    // UVs are added only with useUv, giving one UV per vertex when they are.
                    if (useUv)
                    {
                        uvs.Add(uvLt);
                        uvs.Add(uvLb);
                        uvs.Add(uvRt);
                        uvs.Add(uvRb);
                    }
                    



                    traingles[0].Add(index + 0);
                    traingles[0].Add(index + 1);
                    traingles[0].Add(index + 2);

                    traingles[0].Add(index + 2);
                    traingles[0].Add(index + 1);
                    traingles[0].Add(index + 3);
                }
                else
                {
                    vertices.Add(pRt);
                    vertices.Add(pRb);
                    vertices.Add(pLt);
                    vertices.Add(pLb);

                    if (useUv)
                    {
                        uvs.Add(uvRt);
                        uvs.Add(uvRb);
                        uvs.Add(uvLt);
                        uvs.Add(uvLb);
                    }

                    traingles[0].Add(index + 0);
                    traingles[0].Add(index + 1);
                    traingles[0].Add(index + 2);

                    traingles[0].Add(index + 2);
                    traingles[0].Add(index + 1);
                    traingles[0].Add(index + 3);
                }

                // Together with the loop's own step, this moves two points on, so quads come from
                // every other segment: points 0 to 5 give quads at i = 0, 2 and 4.
                i += 1;
                continue;
            }


            // Here the current point has x > 0 and the next has x <= 0, so the segment crosses x =
            // 0 and a full-width strip is built instead.
            int start_index = vertices.Count;
            List<int> triangles = this.traingles[0];

            Vector3 pointA, pointA2;
            Vector3 pointB, pointB2;
            // This is the same as picking randomly between a/b
            var random = UnityEngine.Random.Range(0.0f, 2.0f);
            if (random > 1.0f)
            {
                // The strip is width wide, centred on x = 0, at the y and z of the same point in
                // both lists.
                pointA = new Vector3(-halfWidth, pointsA[i + 1].y, pointsA[i + 1].z);
                pointA2 = new Vector3(halfWidth, pointsA[i + 1].y, pointsA[i + 1].z);
                pointB = new Vector3(-halfWidth, pointsB[i + 1].y, pointsB[i + 1].z);
                pointB2 = new Vector3(halfWidth, pointsB[i + 1].y, pointsB[i + 1].z);
            }
            else
            {
                pointA = new Vector3(-halfWidth, pointsA[i].y, pointsA[i].z);
                pointA2 = new Vector3(halfWidth, pointsA[i].y, pointsA[i].z);
                pointB = new Vector3(-halfWidth, pointsB[i].y, pointsB[i].z);
                pointB2 = new Vector3(halfWidth, pointsB[i].y, pointsB[i].z);
            }

            vertices.Add(pointA); //0
            vertices.Add(pointA2); //1
            vertices.Add(pointB); // 2
            vertices.Add(pointB2); //  3


            if (useUv)
            {
                uvs.Add(new Vector2(pointA.y, pointA.z)); //0
                uvs.Add(new Vector2(pointA2.y, pointA2.z)); //1
                uvs.Add(new Vector2(pointB.y, pointB.z) ); // 2
                uvs.Add(new Vector2(pointB2.y, pointB2.z)); //  3
            }

            triangles.Add(start_index + 0);
            triangles.Add(start_index + 1);
            triangles.Add(start_index + 2);

            triangles.Add(start_index + 1);
            triangles.Add(start_index + 3);
            triangles.Add(start_index + 2);
        }

        {
            {
                // The box spans width by height and runs from z = 0 to -lenght; the UV mode of
                // each face pair comes from that side's setting.
                var box = new Aabb();


                box.Lower = Vector3.zero;
                box.Upper = new Vector3(width, height, -lenght);
                var walls = BoxUtility.CreateWalls(box,
                    this.rightLeft.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    this.topBottom.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    this.frontBack.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    new Vector3(1, 1.3f, 1));
                for (int i = 0; i < walls.Length; i++)
                {
                    // Renderers with fewer than five shared materials put every wall on index 2
                    // first.
                    if (mSharedMaterial.Length < 5)
                    {
                        walls[i].materialIndex = 2;
                    }
                    else
                    {
                        walls[i].materialIndex = i + 1;
                    }
                }

                // The first four walls get fixed indices after the loop, so the loop's values last
                // only for any walls past the fourth.
                walls[0].materialIndex = 1;
                walls[1].materialIndex = 0;
                walls[2].materialIndex = 4;
                walls[3].materialIndex = 3;

                // Wall indices are shifted by the surface's vertex count before the box vertices
                // are appended, because the box vertices will start at that index.
                foreach (var wall in walls)
                    for (int k = 0; k < wall.Count; k++)
                        wall[k] += vertices.Count;
                this.vertices.AddRange(box.vertices);
                if (useUv) uvs.AddRange(box.uv);
                // The previous rebuild's walls give way to this one's, after the surface's list.
                traingles.RemoveRange(1, traingles.Count - 1);
                traingles.AddRange(walls);
            }
        }

        // Clearing first drops the old triangles, so setting fewer vertices cannot leave indices
        // out of range.
        mesh.Clear();
        mesh.SetVertices(vertices);
        // The UV list is empty when useUv is false, and the box UVs are then left out too.
        mesh.SetUVs(0, uvs);
        var materials = new Material[traingles.Count];
        // Submeshes 1, 2 and 3 take the side materials; submesh 0 and any past 3 take the
        // renderer's first shared material.
        for (int i = 0; i < traingles.Count; i++)
        {
            if (i == 1)
            {
                materials[i] = this.rightLeft.material;
            }
            else if (i == 2)
            {
                materials[i] = this.topBottom.material;
            }
            else if (i == 3)
            {
                materials[i] = this.frontBack.material;
            }
            else
            {
                materials[i] = mSharedMaterial[0];
            }
        }

        GetComponent<MeshRenderer>().materials = materials;
        // The submesh count is set before each submesh's triangles are filled.
        mesh.subMeshCount = traingles.Count;
        for (int i = 0; i < traingles.Count; i++)
        {
            mesh.SetTriangles(traingles[i], i);
        }
    }

    /// <summary>
    /// Builds the same kind of mesh from chains, each with an in point and an out point; here the
    /// box is a cube one full slice on each side.
    /// </summary>
    public void PopulateMesh(List<SlicePhysic.Chain> chains, bool useUv)
    {
        var mSharedMaterial = GetComponent<MeshRenderer>().sharedMaterials;
        vertices.Clear();
        uvs.Clear();
        for (int j = 0; j < traingles.Count; j++)
        {
            traingles[j]?.Clear();
        }

        Vector2 uvLt = new Vector2(0, 0);
        Vector2 uvLb = new Vector2(0, 1);
        Vector2 uvRt = new Vector2(1, 0);
        Vector2 uvRb = new Vector2(1, 1);


        for (int i = 0; i < chains.Count - 1; i++)
        {
            // A chain whose out point has positive x adds nothing.
            if (chains[i].outPoint.x > 0) continue;
            // With the in point also at x <= 0, a quad is built between this chain and the next,
            // with UVs scaled only by the texture's x tiling, and the next chain is then skipped.
            if (chains[i].inPoint.x <= 0)
            {
                int index = vertices.Count;
                Vector3 pLt = chains[i + 1].inPoint;
                Vector3 pLb = chains[i + 1].outPoint;
                Vector3 pRt = chains[i].inPoint;
                Vector3 pRb = chains[i].outPoint;

                uvLt = new Vector2(pLt.x, pLt.z) * this.rightLeft.material.mainTextureScale.x;
                uvRt = new Vector2(pRt.x, pRt.z) * this.rightLeft.material.mainTextureScale.x;
                uvLb = new Vector2(pLb.x, pLb.z) * this.rightLeft.material.mainTextureScale.x;
                uvRb = new Vector2(pRb.x, pRb.z) * this.rightLeft.material.mainTextureScale.x;

                // Vertex order next-in, this-in, next-out, this-out matches the triangle indices
                // below.
                vertices.Add(pLt);
                vertices.Add(pRt);
                vertices.Add(pLb);
                vertices.Add(pRb);
                if (useUv)
                {
                    uvs.Add(uvLt);
                    uvs.Add(uvRt);
                    uvs.Add(uvLb);
                    uvs.Add(uvRb);
                }


                traingles[0].Add(index + 0);
                traingles[0].Add(index + 1);
                traingles[0].Add(index + 2);

                traingles[0].Add(index + 2);
                traingles[0].Add(index + 1);
                traingles[0].Add(index + 3);


                // As in the other overload, this moves two chains on per quad.
                i += 1;
                continue;
            }


            int start_index = vertices.Count;
            List<int> triangles = this.traingles[0];

            // The two swaps combine into one mapping: an in point of (1, 2, 3) becomes (2, 1, 3)
            // and then (2, 3, 1), so the new x, y, z are the old y, z, x.
            Vector3 p = new Vector3(chains[i + 1].inPoint.y, chains[i + 1].inPoint.x, chains[i + 1].inPoint.z);
            Vector3 p2 = new Vector3(chains[i + 1].outPoint.y, chains[i + 1].outPoint.x, chains[i + 1].outPoint.z);
            Vector3 p_1 = new Vector3(chains[i].inPoint.y, chains[i].inPoint.x, chains[i].inPoint.z);
            Vector3 p2_2 = new Vector3(chains[i].outPoint.y, chains[i].outPoint.x, chains[i].outPoint.z);
            Vector3 pointA, pointA2;
            Vector3 pointB, pointB2;

            pointA = new Vector3(p.x, p.z, p.y);
            pointA2 = new Vector3(p2.x, p2.z, p2.y);
            pointB = new Vector3(p_1.x, p_1.z, p_1.y);
            pointB2 = new Vector3(p2_2.x, p2_2.z, p2_2.y);

            vertices.Add(pointA); //0
            vertices.Add(pointB); // 1
            vertices.Add(pointA2); //2
            vertices.Add(pointB2); //  3


            uvLt = new Vector2(pointA.x, pointA.z);
            uvLb = new Vector2(pointB.x, pointB.z);
            uvRt = new Vector2(pointA2.x, pointA2.z);
            uvRb = new Vector2(pointB2.x, pointB2.z);

            if (useUv)
            {
                uvs.Add(uvLt); //0
                uvs.Add(uvLb); //1
                uvs.Add(uvRt); //2
                uvs.Add(uvRb); //  3
            }


            triangles.Add(start_index + 1);
            triangles.Add(start_index + 0);
            triangles.Add(start_index + 2);

            triangles.Add(start_index + 1);
            triangles.Add(start_index + 2);
            triangles.Add(start_index + 3);
        }



        {
            {
                var box = new Aabb();
                box.Lower = Vector3.zero;
                box.Upper = new Vector3(Slice.Line.TotalSlice, Slice.Line.TotalSlice, -Slice.Line.TotalSlice);
                var walls = BoxUtility.CreateWalls(box,
                    this.rightLeft.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    this.topBottom.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    this.frontBack.u == SliceRender.UVType.Streach ? Side.UvMode.UNFACE_STRECH : Side.UvMode.NO_FACEUV,
                    new Vector3(1, 1.3f, 1));
                for (int i = 0; i < walls.Length; i++)
                {
                    if (mSharedMaterial.Length < 5)
                    {
                        walls[i].materialIndex = 2;
                    }
                    else
                    {
                        walls[i].materialIndex = i + 1;
                    }
                }

                walls[0].materialIndex = 1;
                walls[1].materialIndex = 0;
                walls[2].materialIndex = 4;
                walls[3].materialIndex = 3;

                foreach (var wall in walls)
                    for (int k = 0; k < wall.Count; k++)
                        wall[k] += vertices.Count;
                // Box vertices follow the surface vertices, matching the shifted indices.
                this.vertices.AddRange(box.vertices);
                if (useUv) uvs.AddRange(box.uv);
                traingles.RemoveRange(1, traingles.Count - 1);
                traingles.AddRange(walls);
            }
        }

        // Same upload as the other overload: vertices, UVs, per-submesh materials, then triangles.
        mesh.Clear();
        mesh.SetVertices(vertices);
        mesh.SetUVs(0, uvs);
        var materials = new Material[traingles.Count];
        for (int i = 0; i < traingles.Count; i++)
        {
            if (i == 1)
            {
                materials[i] = this.rightLeft.material;
            }
            else if (i == 2)
            {
                materials[i] = this.topBottom.material;
            }
            else if (i == 3)
            {
                materials[i] = this.frontBack.material;
            }
            else
            {
                materials[i] = mSharedMaterial[0];
            }
        }

        GetComponent<MeshRenderer>().materials = materials;
        mesh.subMeshCount = traingles.Count;
        for (int i = 0; i < traingles.Count; i++)
        {
            mesh.SetTriangles(traingles[i], i);
        }
    }

    /// <summary>
    /// Serialized per face pair: a material and UV types; in the builds above, only u picks the
    /// wall UV mode.
    /// </summary>
    [System.Serializable]
    public class Side
    {
        public Material material;
        public UVType u;
        public UVType v;

        public enum UvMode
        {
            NO_FACEUV,
            UNFACE_STRECH
        }
    }

    /// <summary>
    /// Streach selects stretched face UVs for the walls, and Tilling selects no per-face UVs.
    /// </summary>
    public enum UVType
    {
        Tilling,
        Streach
    }
}
