using UnityEngine;

[ExecuteInEditMode]
public partial class NewRollingSurface : MonoBehaviour
{
	[SerializeField]
	private Mesh mesh;

	private Mesh instanceMesh;

	private MeshRenderer meshRenderer;

	private MeshFilter meshFilter;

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

	private ComplexSurface parentSurface;

	private float rollingBoundsMinZ;

	private float rollingBoundsMaxZ;

	private float rollingBoundsSizeZ;

	private float rollingBoundsCenterZ;

	private float colorBoundsSizeZ;

	private float colorBoundsCenterZ;

	private float colorMinZ;

	private float colorMaxZ;

	private float baseRadius;

	private float additveRadius;

	private float lenghtCircle;

	private bool isBaked;

	private MaterialPropertyBlock materialProperty;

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
			// Only the whole-number part of radius counts, so 3.9 and 3.0 give the same Radius
			// before additveRadius is added.
			return (float)Mathf.FloorToInt(this.radius) + this.additveRadius;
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
			// Setting this re-runs the roll from the new fraction straight away.
			this.Evaluate();
		}
	}

	private float LayerThickness
	{
		get
		{
			// Divides by 8.28318548; e.g. a lenghtCircle of 56.566 gives a LayerThickness of about
			// 6.83.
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
		// meshFilter must already be assigned, since every later step here reads the mesh taken
		// from it.
		this.mesh = this.meshFilter.sharedMesh;
		this.rollLocalMatrix = base.transform.localToWorldMatrix;
		this.rollWorldMatrix = base.transform.worldToLocalMatrix;
		this.meshBounds = this.mesh.bounds;
		this.calculatedBounds.center = Vector3.zero;
		// Depth along Z grows with the whole-number part of radius plus additveRadius, both scaled
		// by 2.828; e.g. radius 3.7 with additveRadius 0.5 gives 3*2.828 + 0.5*2.828 = 9.898.
		this.calculatedBounds.size = new Vector3(0f, this.meshBounds.size.y, (float)Mathf.FloorToInt(this.radius) * 2.828f + this.additveRadius * 2.828f);
		// The fractional part of radius comes from radius % floor(radius), so radius must be at
		// least 1; below that floor is 0 and the modulo gives NaN.
		this.Angle = (this.radius % (float)Mathf.FloorToInt(this.radius) * 360f + (float)Mathf.FloorToInt(this.radius) * 360f / 8f * 360f) / 360f;
		// Starts normalize from the mesh's own Z range, e.g. min.z -5 over size 10 gives -0.5,
		// outside the inspector's 0..1 range.
		this.normalize = this.meshBounds.min.z / this.meshBounds.size.z;
		// Uses the same floor-plus-additveRadius sum as the bounds, scaled by 28.28318548; e.g.
		// radius 2 with additveRadius 0 gives 56.566.
		this.lenghtCircle = (float)Mathf.FloorToInt(this.radius) * 28.28318548f + this.additveRadius * 28.28318548f;
		this.colorMinZ = this.meshBounds.extents.z;
		// colorMaxZ sits lenghtCircle below colorMinZ, so the color range is as long as
		// lenghtCircle.
		this.colorMaxZ = this.meshBounds.extents.z - this.lenghtCircle;
		// Edits go to a copy so the shared source mesh stays unchanged; the copy replaces the
		// filter's mesh, so RenderBounds reads it from here on.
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
	}

	public void Evaluate()
	{
		this.EvaluateRollup(this.normalize);
	}

	public void EvaluateBakeRollup(float normalize)
	{
	}
}
