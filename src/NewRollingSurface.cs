/*
 * Turns each mesh under a ComplexSurface into a layer that can be rolled up from its max z end
 * into a spiral, and keeps only the triangles that fall inside the parent's clip range. Create
 * adds one component per MeshFilter, sets its parent, radius and filter, and then calls
 * OnRegister, which caches the source bounds and swaps a cloned mesh into the filter. Each later
 * change to the roll amount, clip or radius calls Evaluate, which rewrites the vertices and
 * triangles of that clone from the untouched source mesh. Setup hands the clone to a separate
 * object for drawing.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public partial class NewRollingSurface : MonoBehaviour
{
	[SerializeField]
	private Mesh mesh;

	/// <summary>
	/// Private copy made in OnRegister that every bake overwrites, so the source mesh asset is
	/// never changed.
	/// </summary>
	private Mesh instanceMesh;

	private MeshRenderer meshRenderer;

	private MeshFilter meshFilter;

	/// <summary>
	/// Bounds of the unrolled source mesh, taken once in OnRegister; every bake measures roll
	/// length and clip position against it.
	/// </summary>
	public Bounds meshBounds;

	[SerializeField]
	private bool testRollup;

	[SerializeField]
	[Range(0f, 1f)]
	private float normalize;

	[SerializeField]
	[MinMaxSlider(-100f, 100f)]
	private Vector2 clip;

	public float radius;

	private Matrix4x4 rollLocalMatrix;

	private Matrix4x4 rollWorldMatrix;

	public Bounds calculatedBounds;

	public Vector3 worldCenter;

	/// <summary>
	/// Set only by Create; the bake reads its ClipMin and ClipMax, so a bake fails until it is set.
	/// </summary>
	private ComplexSurface parentSurface;

	private float rollingBoundsMinZ;

	private float rollingBoundsMaxZ;

	private float rollingBoundsSizeZ;

	private float rollingBoundsCenterZ;

	private float colorBoundsSizeZ;

	private float colorBoundsCenterZ;

	private float colorMinZ;

	private float colorMaxZ;

	/// <summary>
	/// Radius of the innermost turn of the spiral.
	/// </summary>
	private float baseRadius;

	/// <summary>
	/// Radius the spiral gains between its start and the roll front; each bake rewrites it.
	/// </summary>
	private float additveRadius;

	private float lenghtCircle;

	private bool isBaked;

	private MaterialPropertyBlock materialProperty;

	/// <summary>
	/// Each component resolves these property IDs once, when it is constructed.
	/// </summary>
	private readonly int idRollingActive = Shader.PropertyToID("_RollingActive");

	private readonly int idRollingNormalize = Shader.PropertyToID("_RollingNormalize");

	private readonly int idLenghtCircle = Shader.PropertyToID("_LenghtCircle");

	private readonly int idLayerThickness = Shader.PropertyToID("_LayerThickness");

	private readonly int idRadius = Shader.PropertyToID("_Radius");

	private readonly int idAdditveRadius = Shader.PropertyToID("_AdditveRadius");

	private readonly int idRollingBoundsCenterZ = Shader.PropertyToID("_RollingBoundsCenterZ");

	private readonly int idRollingBoundsSizeZ = Shader.PropertyToID("_RollingBoundsSizeZ");

	private readonly int idRollingBoundsMinZ = Shader.PropertyToID("_RollingBoundsMinZ");

	private readonly int idRollingBoundsMaxZ = Shader.PropertyToID("_RollingBoundsMaxZ");

	private readonly int idClipBoundsCenterZ = Shader.PropertyToID("_ClipBoundsCenterZ");

	private readonly int idClipBoundsSizeZ = Shader.PropertyToID("_ClipBoundsSizeZ");

	private readonly int idClipBoundsMinZ = Shader.PropertyToID("_ClipBoundsMinZ");

	private readonly int idClipBoundsMaxZ = Shader.PropertyToID("_ClipBoundsMaxZ");

	private readonly int idMinClipZ = Shader.PropertyToID("_MinClipZ");

	private readonly int idMaxClipZ = Shader.PropertyToID("_MaxClipZ");

	public MeshRenderer MeshRenderer
	{
		get
		{
			return this.meshRenderer;
		}
	}

	public MeshFilter MeshFilter
	{
		get
		{
			return this.meshFilter;
		}
	}

	public Bounds OriginalBounds
	{
		get
		{
			return this.mesh.bounds;
		}
	}

	public Bounds RenderBounds
	{
		get
		{
			return this.instanceMesh.bounds;
		}
	}

	public float Radius
	{
		get
		{
			// Whole part of radius plus the growth from the last bake, e.g. radius 3.7 and
			// additveRadius 0.5 give 3.5.
			return Mathf.FloorToInt(this.radius) + this.additveRadius;
		}
	}

	public float Angle { get; private set; }

	public float Normalzie
	{
		get
		{
			return this.normalize;
		}
		set
		{
			this.normalize = value;
			// Each assignment re-bakes the whole mesh.
			this.Evaluate();
		}
	}

	private float LayerThickness
	{
		get
		{
			return this.lenghtCircle / 8.28318548f;
		}
	}

	public float ClipMin
	{
		get
		{
			return this.clip.x;
		}
		set
		{
			this.clip.x = value;
			// Only triggers a re-bake; the triangle filter reads the parent's clip values, not
			// this field.
			this.EvaluateClip();
		}
	}

	public float ClipMax
	{
		get
		{
			return this.clip.y;
		}
		set
		{
			this.clip.y = value;
			this.EvaluateClip();
		}
	}

	public Vector2 Clip
	{
		get
		{
			return this.clip;
		}
		set
		{
			this.clip = value;
			this.EvaluateClip();
		}
	}

	public ComplexSurface ParentSurface
	{
		get
		{
			return this.parentSurface;
		}
	}

	[Button]
	public void Migrate()
	{
	}

	public void OnRegister()
	{
		// meshFilter must already be assigned, as Create does before calling this.
		this.mesh = this.meshFilter.sharedMesh;
		this.rollLocalMatrix = base.transform.localToWorldMatrix;
		this.rollWorldMatrix = base.transform.worldToLocalMatrix;
		this.meshBounds = this.mesh.bounds;
		this.calculatedBounds.center = Vector3.zero;
		this.calculatedBounds.size = new Vector3(0f, this.meshBounds.size.y, Mathf.FloorToInt(this.radius) * 2.828f + this.additveRadius * 2.828f);
		this.Angle = (this.radius % Mathf.FloorToInt(this.radius) * 360f + Mathf.FloorToInt(this.radius) * 360f / 8f * 360f) / 360f;
		// Example: min.z -5 and size.z 10 give -0.5, which the bake clamps to 0, so nothing is
		// rolled.
		this.normalize = this.meshBounds.min.z / this.meshBounds.size.z;
		this.lenghtCircle = Mathf.FloorToInt(this.radius) * 28.28318548f + this.additveRadius * 28.28318548f;
		this.colorMinZ = this.meshBounds.extents.z;
		this.colorMaxZ = this.meshBounds.extents.z - this.lenghtCircle;
		// The clone replaces the filter's mesh, so the renderer draws the baked result.
		this.instanceMesh = Object.Instantiate(this.mesh);
		this.meshFilter.sharedMesh = this.instanceMesh;
	}

	public bool IsBeginClose(Vector3 point)
	{
		return false;
	}

	public bool IsEndClose(Vector3 point)
	{
		return false;
	}

	public bool Contains(Vector3 point)
	{
		return true;
	}

	public float GetNormlizePosition(Vector3 point)
	{
		return 0.5f;
	}

	public float GetCalculatedNormlizePosition(Vector3 point)
	{
		return 0.5f;
	}

	public void FastSlice(float position, out NewRollingSurface neg, out NewRollingSurface pos)
	{
		neg = null;
		pos = null;
	}

	public void EvaluateClip()
	{
		// Clipping is applied inside the full bake, so this is a complete re-bake.
		this.Evaluate();
	}

	public void Evaluate()
	{
		this.EvaluateBakeRollup(this.normalize);
	}

	/// <summary>
	/// Winds the layer up from its max z end onto a spiral that starts at baseRadius and grows by
	/// the layer's thickness each turn; the rest of the layer stays flat, and the rolled part sits
	/// on it at the roll front. Only the triangles inside the parent's clip range are kept.
	/// </summary>
	public void EvaluateBakeRollup(float normalize)
	{
		Vector3[] source = this.mesh.vertices;
		int[] triangles = this.mesh.triangles;
		// Chosen so the radius grows by exactly the mesh's y thickness per full turn (step * 2π =
		// size.y).
		float step = this.meshBounds.size.y / (2f * Mathf.PI);
		float rolled = Mathf.Clamp01(normalize) * this.meshBounds.size.z;
		float front = this.meshBounds.max.z - rolled;
		float frontAngle = this.SpiralAngle(rolled, step);
		// Radius growth at the front, which lifts the roll axis so the outermost layer meets the
		// flat part.
		this.additveRadius = step * frontAngle;
		Vector3[] vertices = new Vector3[source.Length];
		for (int i = 0; i < source.Length; i++)
		{
			Vector3 vertex = source[i];
			float length = this.meshBounds.max.z - vertex.z;
			// Vertices farther from the max z end than the rolled length stay flat and unchanged.
			if (length >= rolled)
			{
				vertices[i] = vertex;
				continue;
			}
			float angle = this.SpiralAngle(length, step);
			// Vertices higher in y sit closer to the axis, so the layer's top faces inward.
			float layerRadius = this.baseRadius + step * angle - (vertex.y - this.meshBounds.min.y);
			float turn = angle - frontAngle;
			// At the front turn is 0, so a bottom vertex (layerRadius = baseRadius +
			// additveRadius) lands at y = min.y, z = front, meeting the flat part exactly; earlier
			// vertices have a negative turn and wrap back over toward max z.
			vertices[i] = new Vector3(vertex.x, this.meshBounds.min.y + this.baseRadius + this.additveRadius - layerRadius * Mathf.Cos(turn), front - layerRadius * Mathf.Sin(turn));
		}
		List<int> clipped = new List<int>();
		for (int i = 0; i < triangles.Length; i += 3)
		{
			// The centroid uses unrolled source positions, so the clip range is measured along the
			// flat layer whatever the roll.
			float z = (source[triangles[i]].z + source[triangles[i + 1]].z + source[triangles[i + 2]].z) / 3f;
			// Example: max.z 5, size.z 10 and centroid z 2 give 0.3; 0 is the max z end and 1 the
			// min z end, with both limits inclusive.
			float position = (this.meshBounds.max.z - z) / this.meshBounds.size.z;
			if (position >= this.parentSurface.ClipMin && position <= this.parentSurface.ClipMax)
			{
				clipped.Add(triangles[i]);
				clipped.Add(triangles[i + 1]);
				clipped.Add(triangles[i + 2]);
			}
		}
		// Clearing the triangles first leaves no indices in place while the vertex array is
		// replaced.
		this.instanceMesh.triangles = new int[0];
		this.instanceMesh.vertices = vertices;
		this.instanceMesh.triangles = clipped.ToArray();
		this.instanceMesh.RecalculateNormals();
		this.instanceMesh.RecalculateBounds();
		// The field is updated only after the bake, with the unclamped value.
		this.normalize = normalize;
		this.isBaked = true;
	}

	/// <summary>
	/// Angle of the spiral r = baseRadius + step * angle at the given arc length from its start.
	/// </summary>
	private float SpiralAngle(float length, float step)
	{
		// With baseRadius also 0, this division gives infinity, or NaN when length is 0.
		if (step <= 0f)
		{
			return length / this.baseRadius;
		}
		// Solves baseRadius·θ + step·θ²/2 = length for θ; e.g. baseRadius 1, step 0.5 and length 3
		// give (√4 − 1)/0.5 = 2.
		return (Mathf.Sqrt(this.baseRadius * this.baseRadius + 2f * step * length) - this.baseRadius) / step;
	}

	/// <summary>
	/// A negative size marks the case with no mesh; otherwise the roll amount 0 covers the whole
	/// flat mesh.
	/// </summary>
	public Bounds Bounds => this.mesh == null ? new Bounds(Vector3.zero, new Vector3(-1f, -1f, -1f)) : this.GetClippedBounds(0f);

	/// <summary>
	/// World bounds of the part still lying flat when the layer is rolled up to normalize.
	/// </summary>
	public Bounds GetClippedBounds(float normalize)
	{
		Vector3 max = this.meshBounds.max;
		max.z -= Mathf.Clamp01(normalize) * this.meshBounds.size.z;
		// Only the two transformed corners are enclosed, so under rotation this box is the span
		// between them rather than all eight corners.
		Bounds bounds = new Bounds(base.transform.TransformPoint(this.meshBounds.min), Vector3.zero);
		bounds.Encapsulate(base.transform.TransformPoint(max));
		return bounds;
	}

	/// <summary>
	/// Outer radius of the rolled part, scaled.
	/// </summary>
	public float CalcRadius(float scale)
	{
		// Example: baseRadius 1, additveRadius 0.3 and scale 2 give 2.6.
		return (this.baseRadius + this.additveRadius) * scale;
	}

	public void ApplyRadius(float radius)
	{
		this.baseRadius = radius;
		// Going through the setter re-bakes with the parent's roll amount and the new base radius.
		this.Normalzie = this.parentSurface.Normalize;
	}

	/// <summary>
	/// Makes a rolling surface of every mesh under the parent, starting at the given radius.
	/// </summary>
	public static NewRollingSurface[] Create(int radius, ComplexSurface parent)
	{
		MeshFilter[] filters = parent.GetComponentsInChildren<MeshFilter>();
		NewRollingSurface[] surfaces = new NewRollingSurface[filters.Length];
		for (int i = 0; i < filters.Length; i++)
		{
			NewRollingSurface surface = filters[i].gameObject.AddComponent<NewRollingSurface>();
			surface.parentSurface = parent;
			surface.radius = radius;
			surface.meshFilter = filters[i];
			surface.meshRenderer = filters[i].GetComponent<MeshRenderer>();
			// OnRegister needs meshFilter set first, and parentSurface must be set before any
			// bake.
			surface.OnRegister();
			// No bake has run yet, so additveRadius is 0 and this equals the integer radius.
			surface.baseRadius = surface.Radius;
			surfaces[i] = surface;
		}
		return surfaces;
	}

	/// <summary>
	/// Moves the layer's drawing to the baked object: it shows the rolled mesh in the layer's colour
	/// while the source renderer is turned off.
	/// </summary>
	public void Setup(Color color, bool isBad, GameObject bakeObject, Vector3 origin)
	{
		bakeObject.transform.SetPositionAndRotation(base.transform.position, base.transform.rotation);
		// Shares the clone, so later bakes show up on this object without being reassigned.
		bakeObject.AddComponent<MeshFilter>().sharedMesh = this.instanceMesh;
		MeshRenderer bakeRenderer = bakeObject.AddComponent<MeshRenderer>();
		bakeRenderer.sharedMaterial = this.meshRenderer.sharedMaterial;
		this.materialProperty = new MaterialPropertyBlock();
		// The colour goes on the renderer through a property block, so the shared material is left
		// unchanged.
		this.materialProperty.SetColor("_Color", color);
		bakeRenderer.SetPropertyBlock(this.materialProperty);
		this.meshRenderer.enabled = false;
		// Read before the bake, from the full flat mesh in world space, so it does not depend on
		// the current roll.
		this.worldCenter = this.Bounds.center;
		this.Evaluate();
	}
}
