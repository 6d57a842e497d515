/*
 * Builds a complex surface over one synthetic flat layer and checks its rolled, clipped and sliced
 * meshes. Surface resets the engine, adds the layer under a surface clipped to 0..1, and steps one
 * frame so a baked child named 0 appears. The tests then set normalize, clip or slice values. They
 * read back vertex positions, triangle counts and which renderers stay enabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurfacesTests
{
    // A layer 2 wide, 0.1 thick and 10 long (z -5..5): bottom and top strips of 20 rows.
    private static Mesh Layer()
    {
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        // Face 0 is the bottom at y 0 and face 1 the top at y 0.1; each row adds two vertices, at
        // x -1 and 1, with rows 0.5 apart in z.
        for (int face = 0; face < 2; face++)
        {
            for (int row = 0; row <= 20; row++)
            {
                vertices.Add(new Vector3(-1f, face * 0.1f, -5f + row * 0.5f));
                vertices.Add(new Vector3(1f, face * 0.1f, -5f + row * 0.5f));
                if (row > 0)
                {
                    // i is the left vertex of the previous row, so two triangles join each pair of
                    // rows: 20 quads and 40 triangles a face, 80 triangles and 84 vertices in all;
                    // vertex 40 is the bottom-left corner at z 5.
                    int i = vertices.Count - 4;
                    triangles.AddRange(new[] { i, i + 2, i + 1, i + 1, i + 2, i + 3 });
                }
            }
        }
        var mesh = new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
        mesh.RecalculateBounds();
        return mesh;
    }

    private static ComplexSurface Surface()
    {
        Engine.Reset();
        ComplexSurface surface = null;
        Engine.Build(() =>
        {
            surface = new GameObject("Nori").AddComponent<ComplexSurface>();
            // The clip is set to the full 0..1 range, so the whole length of the layer is baked at
            // first.
            Inspector.Set(surface, "clip", new Vector2(0f, 1f));
            var layer = new GameObject("layer", typeof(MeshFilter), typeof(MeshRenderer));
            layer.transform.SetParent(surface.transform, false);
            layer.GetComponent<MeshFilter>().sharedMesh = Layer();
        });
        Engine.Step();
        Assert.Empty(Engine.Exceptions);
        return surface;
    }

    [Fact]
    public void RollingUpWindsTheLayerOntoASpiralAtTheRollFront()
    {
        ComplexSurface surface = Surface();
        NewRollingSurface rolling = surface.Surfaces.Single();
        Mesh baked = surface.transform.Find("0").GetComponent<MeshFilter>().sharedMesh;
        Vector3[] flat = Layer().vertices;
        // Before any rolling, the baked vertices must equal the flat layer.
        Assert.Equal(flat, baked.vertices);

        surface.Normalize = 0.5f;
        surface.ApplyRadius(0.5f, Matrix4x4.identity);

        // Half the layer (z 0..5) is rolled; the roll stands on the front at z 0, its centre at
        // the outer radius above the table.
        float outer = rolling.CalcRadius(1f);
        Assert.InRange(outer, 0.6f, 0.7f);
        var centre = new Vector2(outer, 0f);
        Vector3[] rolled = baked.vertices;
        for (int i = 0; i < flat.Length; i++)
        {
            // Vertices at z 0 or less stay flat; rolled ones must lie between base radius minus
            // thickness and the outer radius around the centre in the y-z plane, with x unchanged.
            if (flat[i].z <= 0f)
            {
                Assert.Equal(flat[i], rolled[i]);
                continue;
            }
            float distance = (new Vector2(rolled[i].y, rolled[i].z) - centre).magnitude;
            Assert.InRange(distance, 0.5f - 0.1f - 1e-3f, outer + 1e-3f);
            Assert.Equal(flat[i].x, rolled[i].x);
        }
        // The far edge's bottom is the spiral's start: baseRadius from the centre.
        Assert.Equal(0.5f, (new Vector2(rolled[40].y, rolled[40].z) - centre).magnitude, 3);
        // Rolling moves vertices only, so all 80 triangles remain.
        Assert.Equal(80, baked.triangles.Length / 3);
    }

    [Fact]
    public void ASliceKeepsOnlyTheTrianglesOfItsClipRange()
    {
        ComplexSurface surface = Surface();
        surface.ClipMin = 0.25f;
        surface.ClipMax = 0.75f;
        surface.BakeRollup();
        Mesh baked = surface.transform.Find("0").GetComponent<MeshFilter>().sharedMesh;
        // Clip 0.25..0.75 keeps 10 of each face's 20 rows, giving 40 triangles within z -2.5..2.5,
        // and PoliedLenght must be 5/10 of Lenght.
        Assert.Equal(40, baked.triangles.Length / 3);
        Assert.All(baked.triangles, i => Assert.InRange(baked.vertices[i].z, -2.5f, 2.5f));
        Assert.Equal(5f * surface.Lenght / 10f, surface.PoliedLenght, 4);
    }

    [Fact]
    public void ASliceAtTheMiddleShowsEachHalfOnlyItsOwnPartOfTheLayer()
    {
        ComplexSurface surface = Surface();
        surface.FastSlice(0.5f, out ComplexSurface neg, out ComplexSurface pos);
        // Cut at 0.5, the negative half must show only z 0..5 and the positive half only z -5..0.
        foreach (var (half, min, max) in new[] { (neg, 0f, 5f), (pos, -5f, 0f) })
        {
            var shown = half.GetComponentsInChildren<MeshRenderer>().Where(x => x.enabled).Select(x => x.GetComponent<MeshFilter>().sharedMesh).ToList();
            Assert.NotEmpty(shown);
            Assert.All(shown, mesh => Assert.All(mesh.triangles, i => Assert.InRange(mesh.vertices[i].z, min, max)));
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AFastSliceGivesTheLowerSplitTheTrianglesBelowTheCut()
    {
        ShaderRollSurafece surface = null;
        Engine.Build(() =>
        {
            surface = new GameObject("Layer", typeof(MeshFilter), typeof(MeshRenderer)).AddComponent<ShaderRollSurafece>();
            surface.GetComponent<MeshFilter>().sharedMesh = Layer();
        });
        surface.FastSlice(0f, out ShaderRollSurafece neg, out ShaderRollSurafece pos);
        // Each triangle of the layer lies a third of its width to one side of the cut at x 0.
        float Side(Mesh mesh) => mesh.triangles.Average(i => mesh.vertices[i].x);
        Assert.Equal("Lower Split", neg.MeshFilter.mesh.name);
        // Triangle i, i+2, i+1 has x values -1, -1, 1 with a mean of -1/3; triangle i+1, i+2, i+3
        // has 1, -1, 1 with a mean of 1/3. An average of -1/3 therefore means the lower split
        // holds only left-leaning triangles.
        Assert.Equal(-1f / 3f, Side(neg.MeshFilter.mesh), 4);
        Assert.Equal(1f / 3f, Side(pos.MeshFilter.mesh), 4);
    }
}
