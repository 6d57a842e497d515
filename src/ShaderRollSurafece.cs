using System;
using System.Collections.Generic;
using System.Linq;
using TalreLin.Tycoon;
using UnityEngine;

public partial class ShaderRollSurafece : MonoBehaviour
{
    private MeshRenderer meshRenderer;
    private MeshFilter meshFilter;
    public Bounds meshBounds;
    [SerializeField] private bool testRollup = false;
    [SerializeField]
    [Range(0, 1)]
    private float normalize = 0;
    [SerializeField]
    [MinMaxSlider(-1, 1)]
    private Vector2 clip = new Vector2(-1, 1);
    private readonly Color clearColor;
    public Bounds calculatedBounds;
    private ComplexSurface parentSurface;
    public MeshRenderer MeshRenderer => meshRenderer != null ? meshRenderer : meshRenderer = GetComponent<MeshRenderer>();
    public MeshFilter MeshFilter => meshFilter != null ? meshFilter : meshFilter = GetComponent<MeshFilter>();

    public Bounds OriginalBounds => meshFilter.sharedMesh.bounds;

    public Bounds RenderBounds => meshRenderer.bounds;

    /// <summary>Triangles of the source mesh taken by this piece, three vertex indices each.</summary>
    public List<int> TriangleIndices { get; } = new List<int>();

    /// <summary>A new empty piece of a split roll, with the radius and bounds of its source.</summary>
    public static ShaderRollSurafece PrepairInstance(float radius, Bounds bounds)
    {
        var gameObject = new GameObject("ShaderRollSurafece", typeof(MeshFilter), typeof(MeshRenderer));
        var instance = gameObject.AddComponent<ShaderRollSurafece>();
        instance.meshFilter = gameObject.GetComponent<MeshFilter>();
        instance.meshRenderer = gameObject.GetComponent<MeshRenderer>();
        instance.radius = radius;
        instance.meshBounds = bounds;
        return instance;
    }

    private void InternalSlice(MarchingTrisManager.Vertex[] triangle)
    {
        TriangleIndices.AddRange(triangle.Select(x => x.Index));
    }


    #region ProceduralMesh

    public float radius;
    private float additveRadius;

    private float lenghtCircle;
    private Matrix4x4 rollLocalMatrix;
    private Matrix4x4 rollWorldMatrix;

    public float Radius { get { return radius; } }
    public float Angle { get; private set; }
    public float Normalzie
    {
        get
        {
            return normalize;
        }

        set
        {
            normalize = value;
        }
    }

    float LayerThickness { get { return radius + additveRadius + ParentSurface.Thickness; } }

    #endregion

    public void OnRegister()
    {
        this.Evaluate();
    }

    /// <summary>Considerate Zero as a Bound Special Case </summary>
    public bool IsBeginClose(Vector3 point)
    {
        return Mathf.Abs(GetNormlizePosition(point)) <= 0.001f;
    }

    /// <summary>Considerate One as a Bound Special Case </summary>

    public bool IsEndClose(Vector3 point)
    {
        return Mathf.Abs(Mathf.Abs(GetNormlizePosition(point)) - 1) <= 0.001f;
    }

    /// <summary>Point (Ignore Y)</summary>
    public bool Contains(Vector3 point)
    {
        // Angle in degrees from z over radius, clamped so Asin never gets a value outside -1..1; a
        // negative x shifts it by -360 to reach the back half.
        var degrees = Mathf.Asin(Mathf.Clamp(point.z / radius, -1.0f, 1.0f)) * Mathf.Rad2Deg;
        var t = degrees;
        if (point.x < 0)
            t = -360 + degrees;
        var intersectAngle = Mathf.Abs(Mathf.DeltaAngle(this.Angle, t));
        // Inside when the point lies within half the arc angle of the arc centre.
        return intersectAngle < this.Angle * 0.5f;
    }

    public float GetNormlizePosition(Vector3 point)
    {
        // Points beyond the mesh's x extent map to 0, the same value as the arc start.
        if (point.magnitude > MeshFilter.sharedMesh.bounds.extents.x)
        {
            return 0;
        }

        var degrees = Mathf.Asin(Mathf.Clamp(point.z / radius, -1.0f, 1.0f)) * Mathf.Rad2Deg;
        var t = degrees;
        if (point.x < 0)
            t = -360 + degrees;

        // The arc is centred: with Angle 90, defaultAngle is 135, so t clamps to -225..135 and the
        // result is 0..1 across the arc.
        var defaultAngle = (360 - Angle) * 0.5f;

        var clAngle = Mathf.Clamp(t, defaultAngle - 360, defaultAngle);
        var sR = defaultAngle - clAngle;
        // A zero arc has no length: every point is at its start.
        return Angle == 0 ? 0 : sR / Angle;
    }
    public float GetCalculatedNormlizePosition(Vector3 point)
    {
        // normlize computed from radius and angle
        var normlize = GetNormlizePosition(point);

        // angle normalize
        var bounds0 = ((normlize * 0.5f) + 0.5f) * Mathf.Abs(Angle);

        // Arc length of the position: with Angle 180, normlize 0 and radius 2, bounds0 is 90 and
        // the length is 0.25·2π·2 ≈ 3.14.
        var positionArcLenght = ((bounds0 / 360) * 2 * Mathf.PI * Mathf.Abs(radius));

        // Divided by the layer circumference, so the result is only valid after Evaluate has set
        // lenghtCircle.
        return positionArcLenght / lenghtCircle;
    }

    // Split the mesh by its triangles. Slow, do not use for run-time
    public void FastSlice(float position, out ShaderRollSurafece neg, out ShaderRollSurafece pos)
    {
        var bounds = MeshFilter.sharedMesh.bounds;
        neg = ShaderRollSurafece.PrepairInstance(radius, bounds);
        pos = ShaderRollSurafece.PrepairInstance(radius, bounds);
        MarchingTrisManager.I.Source = MeshFilter.sharedMesh;

        // Walks triangle by triangle, taking three indices per step.
        for (var i3 = 0; i3 < meshFilter.sharedMesh.triangles.Length; i3 += 3)
        {
            var source = MarchingTrisManager.I.GetTriangle(i3);


            // We use this to determine the split direction, by checking for all triangles above or below
            var averageX = source.Average(x => x.LocalScalePoint.x);
            // The whole triangle goes to one side by the average x of its vertices; no triangle is
            // cut in two.
            var target = averageX > position ? pos : neg;

            target.InternalSlice(source);
        }

        neg.meshFilter.mesh = new Mesh();
        pos.meshFilter.mesh = new Mesh();

        // Copy the new arrays to a new mesh
        var negMesh = MarchingTrisManager.I.MergeTrianglesToMesh(neg.TriangleIndices);
        var posMesh = MarchingTrisManager.I.MergeTrianglesToMesh(pos.TriangleIndices);

        neg.meshFilter.mesh = negMesh;
        pos.meshFilter.mesh = posMesh;

        neg.meshFilter.mesh.name = "Lower Split";
        pos.meshFilter.mesh.name = "Upper Split";
    }

    #region ProceduralMesh

    public float ClipMin
    {
        get
        {
            return clip.x;
        }

        set
        {
            clip.x = value;
        }
    }

    public float ClipMax
    {
        get
        {
            return clip.y;
        }

        set
        {
            clip.y = value;
        }
    }

    public Vector2 Clip
    {
        get
        {
            return new Vector2(this.ClipMin, this.ClipMax);
        }

        set
        {
            this.ClipMin = value.x;
            this.ClipMax = value.y;
        }
    }

    public ComplexSurface ParentSurface { get { return parentSurface; } }


    public void EvaluateClip()
    {
        Evaluate();
        NormalRollOperation.FitRollsurface(MeshFilter.sharedMesh, radius, Vector3.one);
    }

    public void Evaluate()
    {
        var parent = this.ParentSurface;

        // Do not need to much precision dig around near 30 magic number
        var bound = MeshFilter.sharedMesh.bounds;

        // Extra radius grows with mesh width, e.g. a width of 3 adds 0.1.
        additveRadius = (bound.size.x / 30);


        normalize = Mathf.Clamp01(normalize);
        // The clamped 0..1 value is the share of the full turn: 0.25 gives an arc of 90 degrees.
        Angle = normalize * 360;


        rollLocalMatrix = Matrix4x4.TRS(
            new Vector3(this.transform.parent.localPosition.y,
                0, 0),
            Quaternion.AngleAxis(90, Vector3.up) * Quaternion.Euler(0, 0, -90),
            new Vector3(1, 1, 1));

        // Needs a parent transform; both matrices read it and throw without one.
        rollWorldMatrix = this.transform.parent.localToWorldMatrix * rollLocalMatrix;


        // Radius is read from the parent before lenghtCircle, so the circumference uses the
        // parent's current radius.
        radius = parent.Radius;
        lenghtCircle = 2 * Mathf.PI * this.LayerThickness;
    }

    public void EvaluateRollup(float normalize)
    {
        this.normalize = normalize;
        EvaluateClip();
        testRollup = !testRollup;
    }

    #endregion
}
