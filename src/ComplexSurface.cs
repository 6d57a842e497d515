/*
 * Models one rollable layer as a box of bounds along the z axis, backed by rolling surfaces that
 * are created and baked when the object starts. Points are mapped to a 0 to 1 position along that
 * box. Tests such as Contains, IsBeginClose and IsEndClose compare that position with the clip
 * range and with the current normalize value. Launch opens the layer, and SetRoll with null closes
 * it again. FastSlice splits a layer into two clones whose clip ranges meet at the cut.
 */
using System;
using UnityEngine;

public partial class ComplexSurface : MonoBehaviour
{
    [SerializeField]
    private ComplexSurface.IngredientTypes _ingredientType = ComplexSurface.IngredientTypes.None;
    
    [SerializeField]
    private Bounds meshBounds;

    /// <summary>
    /// Working bounds in world space. StartRadius, CalcBounds or BakeRollup set it from meshBounds
    /// or from the surfaces, and every length, radius and position value below is derived from it.
    /// </summary>
    private Bounds calculatedBounds;

    [SerializeField]
    private Color surafeceColor;
    public Color SurfaceColor { get => surafeceColor; }
    public Bounds MeshBounds { get => meshBounds; }
[SerializeField]
    private bool isBad;

    [SerializeField]
    private GameObject fxRoot;

    /// <summary>
    /// Filled by Evaluate and null until then; while it is empty, GetBounds returns a small default
    /// box.
    /// </summary>
    private NewRollingSurface[] surfaces;

    private Vector3 _startPosition;
    public GameObject FxRoot { get => fxRoot; }

    public bool IsBad { get => isBad; }

    /// <summary>
    /// How far the layer is rolled up, from 0 to 1, in the same units that GetNormalizePosition
    /// returns.
    /// </summary>
    [Range(0, 1f), SerializeField]
    private float normalize;

    [SerializeField]
    private SoundEffect rollSfxOverride;

    [SerializeField]
    private SurfaceType surfaceType;

    [SerializeField]
    private int damageMultiplier = 1;

    public GameObject ingredient;

    private Collider complexCollider;

    /// <summary>
    /// Clip range within the layer's 0 to 1 length: x is ClipMin and y is ClipMax.
    /// </summary>
    [SerializeField, MinMaxSlider(0, 1f)]
    private Vector2 clip;

    public float Normalize { get => normalize; set => normalize = value; }

    
    public float ClipMin { get => clip.x; set => clip.x = value; }

    
    public float ClipMax { get => clip.y; set => clip.y = value; }

    /// <summary>
    /// Full length is the z size of the bounds times the diameter, so a z size of 10 and a
    /// StartRadius of 0.5 give 10. RollLength scales this by normalize, so a normalize of 0.3 gives
    /// 3.
    /// </summary>
    public float Lenght => calculatedBounds.size.z * StartRadius * 2;
    public float RollLength => calculatedBounds.size.z * StartRadius * 2 * normalize;

    /// <summary>
    /// Edges of the bounds measured along z from the start position; the center and span below are
    /// built from these two values.
    /// </summary>
    public float WorldMinZ => calculatedBounds.min.z - StartPosition.z;
    public float WorldMaxZ => calculatedBounds.max.z - StartPosition.z;
    public float WorldCenterZ => (WorldMinZ + WorldMaxZ) / 2;
    public float WorldMinMaxDIfferenceZ => WorldMaxZ - WorldMinZ;
    /// <summary>
    /// Reading returns half the bounds height. Writing resets the bounds from meshBounds, then pins
    /// min below and behind StartPosition and pins max at StartPosition. For 1.1, as OnRegister
    /// uses, the box ends up spanning StartPosition + (-1.1, 0, -5.5) to StartPosition.
    /// </summary>
    public float StartRadius {
        get
        {
            return calculatedBounds.size.y / 2f;
        }
        set
        {
            calculatedBounds = meshBounds;
            calculatedBounds.size = new Vector3(value, value, value * 10);
            calculatedBounds.min = StartPosition + new Vector3(-value, 1.1f - value, -5f * value);
            calculatedBounds.max = StartPosition;
        }
    }
    public ComplexSurface.IngredientTypes IngredientType => _ingredientType;
    public float Radius => calculatedBounds.size.y / 2f;
    public float Angle => (calculatedBounds.center - StartPosition).GetAngle();
    public NewRollingSurface[] Surfaces => this.surfaces;
    public Vector3 StartPosition => _startPosition;
    /// <summary>
    /// Finds the first Collider on this object or its children and caches it. If no collider is
    /// found, null is stored and the search runs again on the next read.
    /// </summary>
    public Collider ComplexCollider => complexCollider != null ? complexCollider : complexCollider = GetComponentInChildren<Collider>();
    public bool IsOpen { get; private set; }
    public float LengthForLevel => RollLength;
    /// <summary>
    /// Length of the part left after slicing: the clip range of the full length.
    /// </summary>
    public float PoliedLenght => Lenght * (ClipMax - ClipMin);
    public float Thickness => meshBounds.size.y;
    public SurfaceType SurfaceType => surfaceType;
    public int DamageMultiplier => damageMultiplier;
    private void Start(){
        Setup();
    }

    /// <summary>
    /// Captures the spawn position before Evaluate, so the World values measure from where the
    /// layer started.
    /// </summary>
    private void Setup()
    {
        _startPosition = transform.position;
        Evaluate();
    }

    /// <summary>
    /// Opens the layer for rolling when its level starts.
    /// </summary>
    public void Launch(Vector3 finishPosition)
    {
        IsOpen = true;
    }

    public Data GetData()
    {
        return new Data { length = PoliedLenght };
    }

    /// <summary>
    /// Fits the rolled layers to the roll's radius and winds them up to the current normalize.
    /// </summary>
    public void ApplyRadius(float radius, Matrix4x4 rollMatrix)
    {
        foreach (NewRollingSurface surface in surfaces)
        {
            surface.ApplyRadius(radius);
        }
    }

    /// <summary>
    /// The roll rolling the layer up; once it lets go the layer is rolled in and closes.
    /// </summary>
    public Roll Roll { get; private set; }

    public void SetRoll(Roll roll)
    {
        Roll = roll;
        // Only clearing the roll closes the layer; assigning a new roll leaves IsOpen as it was.
        if (roll == null)
            IsOpen = false;
    }

    public void OnRegister()
    {
        // In the editor only, gives the layer a default radius so its bounds exist before any
        // surfaces are built.
        if (!Application.isPlaying)
        {
            this.StartRadius = 1.1f;
        }
    }

    /// <summary>
    /// Editor button that divides min and max by five, then divides the size by five again around
    /// the new center, logging each step. A mesh box from (-5,-5,-10) to (5,5,10) ends as
    /// (-0.2,-0.2,-0.4) to (0.2,0.2,0.4).
    /// </summary>
    [Button]
    private void CalcBounds()
    {
        this.calculatedBounds = meshBounds;
        this.calculatedBounds.SetMinMax(calculatedBounds.min / 5f, calculatedBounds.max / 5f);
        this.calculatedBounds.size = calculatedBounds.size / 5f;
        var baseCentered = calculatedBounds.min / Mathf.Abs(calculatedBounds.min.z);
        Debug.Log(meshBounds);
        Debug.Log(calculatedBounds);
        Debug.Log(baseCentered);
        Debug.Log(StartPosition);
    }

    /// <summary>
    /// Merges the box that the selector returns for each surface. In the editor it returns the
    /// working bounds unchanged. While the running box still has size (-1,-1,-1), the next surface
    /// box replaces it; after that, only boxes with nonzero size are merged. The loop starts at
    /// index 0 again, so the first box is merged with itself, which leaves it the same.
    /// </summary>
    public Bounds GetBounds(Func<NewRollingSurface, Bounds> result)
    {
        if (!Application.isPlaying)
        {
            return calculatedBounds;
        }
        NewRollingSurface[] surfaces = this.surfaces;
        if (surfaces == null || surfaces.Length == 0)
        {
            return new Bounds(base.transform.position, new Vector3(0.5f, 0.1f, 0.5f));
        }
        Bounds bounds = result(surfaces[0]);
        for (int i = 0; i < surfaces.Length; i++)
        {
            Bounds surfaceBounds = result(surfaces[i]);
            if (bounds.size == new Vector3(-1f, -1f, -1f))
            {
                bounds = surfaceBounds;
            }
            else if (surfaceBounds.size.sqrMagnitude > 0f)
            {
                bounds.Encapsulate(surfaceBounds);
            }
        }
        return bounds;
    }

    /// <summary>
    /// The threshold is ClipMin, or normalize plus 0.05 when normalize is below ClipMin. The
    /// position is clamped into the clip range and counts as close when it lies below the
    /// threshold. For example, ClipMin 0.2 and normalize 0.18 give a threshold of 0.23, so a point
    /// at 0.21 returns true, and so does a point at 0.1, which is clamped to 0.2.
    /// </summary>
    public bool IsBeginClose(Vector3 point)
    {
        float threshold = this.ClipMin;
        if (this.normalize < threshold)
        {
            threshold = this.normalize +0.05f;
        }
        // Shows the threshold in the scene for 30 seconds.
        Debug.DrawRay(Vector3.Lerp(this.WorldMinZ * Vector3.forward, this.WorldMaxZ * Vector3.forward, threshold), Vector3.up, Color.white, 30f);
        float position = this.GetNormalizePosition(point);
        // Negative positions lie beyond the max z edge and never count.
        if (position < 0f)
        {
            return false;
        }
        position = Mathf.Clamp(position, this.ClipMin, this.ClipMax);
        return position < threshold;
    }

    /// <summary>
    /// Mirrors IsBeginClose at the far end. For example, ClipMax 0.8 and normalize 0.83 give a
    /// threshold of 0.78, so a point at 0.79 returns true, and so does any point past 0.8, which is
    /// clamped to 0.8.
    /// </summary>
    public bool IsEndClose(Vector3 point)
    {
        float threshold = this.ClipMax;
        if (this.normalize > threshold)
        {
            threshold = this.normalize-0.05f;
        }
        Debug.DrawRay(Vector3.Lerp(this.WorldMinZ * Vector3.forward, this.WorldMaxZ * Vector3.forward, threshold), Vector3.up, Color.black, 30f);
        float position = this.GetNormalizePosition(point);
        if (position < 0f)
        {
            return false;
        }
        position = Mathf.Clamp(position, this.ClipMin, this.ClipMax);
        return position > threshold;
    }

    /// <summary>
    /// True when clamping moved the point, meaning it lies outside the clip range, or when the
    /// point is at least 0.05 past normalize. With clip 0.2 to 0.8 and normalize 0.3, points at 0.1
    /// and 0.5 pass but a point at 0.3 does not.
    /// </summary>
    public bool Contains(Vector3 point)
    {
        float position = this.GetNormalizePosition(point);
        if (position < 0f)
        {
            return false;
        }
        float clamped = Mathf.Clamp(position, this.ClipMin, this.ClipMax);
        return !Mathf.Approximately(position, clamped) || position >= this.normalize + 0.05f;
    }

    /// <summary>
    /// Applies the same test as Contains.
    /// </summary>
    public bool ExitContains(Vector3 point)
    {
        float position = this.GetNormalizePosition(point);
        if (position < 0f)
        {
            return false;
        }
        float clamped = Mathf.Clamp(position, this.ClipMin, this.ClipMax);
        return !Mathf.Approximately(position, clamped) || position >= this.normalize + 0.05f;
    }

    /// <summary>
    /// Points outside 0 to normalize count as contained straight away. Inside that span, a point
    /// passes if its height lies within the bounds. It also passes if it is near a surface along z
    /// and its sideways offset is within CalcRadius(1.2f), with the lower height limit dropped by
    /// the same amount. A surface with size (-1,-1,-1) only logs an error and is still tested.
    /// </summary>
    public bool ContainsOriginal(Vector3 point)
    {
        float normalizePosition = this.GetNormalizePosition(point);
        if (normalizePosition >= 0f && normalizePosition <= this.normalize)
        {
            if (point.y <= calculatedBounds.max.y && point.y > calculatedBounds.min.y)
            {
                return true;
            }
            foreach (NewRollingSurface surface in this.surfaces)
            {
                Bounds bounds = surface.Bounds;
                if (bounds.size == new Vector3(-1f, -1f, -1f))
                {
                    Debug.LogErrorFormat(surface, "bounds zero", new object[0]);
                }
                if (Mathf.Abs(bounds.center.z - point.z) <= bounds.size.z)
                {
                    Vector3 offset = surface.worldCenter - point;
                    if (Mathf.Abs(offset.x) <= surface.CalcRadius(1.2f)
                        && point.y <= calculatedBounds.max.y
                        && point.y > calculatedBounds.min.y - surface.CalcRadius(1.2f))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Maps z to 0 at the max edge and 1 at the min edge, so bounds from z 0 to 10 give 0.7 for z
    /// 3. Points beyond the max edge come out negative.
    /// </summary>
    public float GetNormalizePosition(Vector3 point)
    {
        float depth = calculatedBounds.max.z - calculatedBounds.min.z;
        return 1f - (point.z - calculatedBounds.min.z) / depth;
    }

    /// <summary>
    /// Uses the same mapping without the flip, so z 3 gives 0.3 in that example.
    /// </summary>
    public float GetCalculatedNormalizePosition(Vector3 point)
    {
        float depth = calculatedBounds.max.z - calculatedBounds.min.z;
        return (point.z - calculatedBounds.min.z) / depth;
    }

    /// <summary>
    /// Draws the surfaces' bounds, clipped at the stored normalize, twice for 30 seconds each:
    /// white, then black.
    /// </summary>
    public void EvaluateClip()
    {
        this.EvaluateRollup(this.clip.x);
        DebugExtension.DrawBounds(this.GetBounds((NewRollingSurface x) => x.GetClippedBounds(this.normalize)), Color.white, 30f);
        this.EvaluateRollup(this.clip.y);
        DebugExtension.DrawBounds(this.GetBounds((NewRollingSurface x) => x.GetClippedBounds(this.normalize)), Color.black, 30f);
    }

    /// <summary>
    /// Builds the surfaces with NewRollingSurface.Create(2, this) and bakes them, replacing any
    /// earlier array.
    /// </summary>
    public void Evaluate()
    {
        this.surfaces = NewRollingSurface.Create(2, this);
        this.BakeRollup();
    }

    private void PlayRollSound()
    {
        // Uses the global system sound unless an override is assigned.
        SoundParameterization systemSfx = GameManager.Instance.SystemSfx;
        if (this.rollSfxOverride)
        {
            systemSfx = this.rollSfxOverride;
        }
        PS_Event.PostEvent(systemSfx.Clip.soundEvent, EventId.ItemRoll);
    }

    public void EvaluateRollup(float normalize)
    {
        this.GetBounds((NewRollingSurface x) => x.GetClippedBounds(normalize));
    }

    /// <summary>
    /// Takes the working bounds from the surfaces' own bounds. Then it gives each surface a new
    /// child object named by its index (0, 1, ...), plus this layer's color, bad flag and current
    /// position.
    /// </summary>
    public void BakeRollup()
    {
        this.calculatedBounds = this.GetBounds((NewRollingSurface x) => x.Bounds);
        NewRollingSurface[] surfaces = this.surfaces;
        int index = 0;
        foreach (NewRollingSurface surface in surfaces)
        {
            GameObject gameObject = new GameObject();
            gameObject.transform.SetParent(base.transform);
            gameObject.transform.name = string.Format("{0}", index++);
            surface.Setup(SurfaceColor, IsBad, gameObject, base.transform.position);
        }
    }

    /// <summary>
    /// Cuts within 0.05 of either end do not split the layer: below 0.05 the whole layer becomes
    /// pos, and above 0.95 it becomes neg. Otherwise two clones are made and the cut is placed
    /// proportionally within the clip range. For example, clip 0.2 to 0.8 with position 0.25 cuts
    /// at 0.35, giving neg 0.2 to 0.35 and pos 0.35 to 0.8.
    /// </summary>
    public void FastSlice(float position, out ComplexSurface neg, out ComplexSurface pos)
    {
        if (position < 0.05f)
        {
            neg = null;
            pos = this;
        }
        else
        {
            if (position > 0.95f)
            {
                neg = this;
                pos = null;
            }
            else
            {
                neg = UnityEngine.Object.Instantiate<ComplexSurface>(this);
                neg.name = base.name + "_neg";
                pos = UnityEngine.Object.Instantiate<ComplexSurface>(this);
                pos.name = base.name + "_pos";
                NewRollingSurface[] surfaces = this.surfaces;
                float clipMin = this.ClipMin;
                float clipMax = this.ClipMax;
                float cut = Mathf.Lerp(clipMin, clipMax, position);
                for (int i = 0; i < surfaces.Length; i++)
                {
                    foreach (NewRollingSurface obj in NewRollingSurface.Create(2, this))
                    {
                        UnityEngine.Object.Destroy(obj.gameObject);
                    }
                }
                UpdatePositionTo(transform.position);
                neg.ClipMin = clipMin;
                neg.ClipMax = cut;
                // Evaluate runs only after the clone's clip range has been set.
                neg.Evaluate();
                neg.transform.localRotation = base.transform.localRotation;
                pos.ClipMin = cut;
                pos.ClipMax = clipMax;
                pos.Evaluate();
            }
        }
    }

    public void UpdatePositionTo(Vector3 newPosition)
    {
        base.gameObject.name = "ComplexRollup";
    }

    /// <summary>
    /// Values are fixed explicitly, so serialized fields such as _ingredientType keep their
    /// meaning; None is 12, not 0.
    /// </summary>
    public enum IngredientTypes
    {
        Avocado = 0,
        Cheese = 1,
        Cucumber = 2,
        Diamonds = 3,
        Foil = 4,
        Gold = 5,
        Nori = 6,
        Rice = 7,
        Salmon = 8,
        Ruby = 9,
        Sesame = 10,
        Tobico = 11,
        None = 12,
        Coins = 13,
        Cash = 14,
        Necklace = 15,
        Shrimp = 16,
        Octopus = 17,
        Noodles = 18,
        FishClean = 19,
        Nigiri = 20,
        All = 21,
        Berry = 22,
        Matcha = 23,
        Yellow = 24
    }

    /// <summary>
    /// Returned by GetData; length holds the clipped length from PoliedLenght.
    /// </summary>
    public struct Data
    {
        public float length;
    }
}
