/*
 * Rolls up the level's surfaces as the roll's root passes over them, and drives the roll's
 * particles, haptics and slicing. Setup must run before Update, since Update reads LevelObject and
 * the player through the surface lookup and StartRoll. Each frame Update finds the open surface
 * under the root. When that surface changes, it ends the current roll and starts the next. Ending
 * a roll grows CalculatedRadius by one layer, rewraps every wound surface and object through
 * UpdateRoll, and reports the surface to both orders. While a surface is being rolled, its wound
 * amount only moves forward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Common.Utils;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.NiceVibrations;

public class Roll : MonoBehaviour
{
    public delegate void SliceResult(GameObject neg, GameObject pos);

	[SerializeField] private Transform root;
    /// <summary>
    /// Overwritten in Setup with half of root's local x scale.
    /// </summary>
    [SerializeField] private float baseRadius;
    /// <summary>
    /// Added to CalculatedRadius once per finished surface in EndRoll.
    /// </summary>
    [SerializeField] private float layerThickness;

    public static float touchMinDuration;
    public static float touchMinYScale;
    public static float touchMinXScale;
    public static float touchMaxDuration;
    public static float touchMaxYScale;
    public static float touchMaxXScale;

    /// <summary>
    /// Reads and writes GameplayParameters.MoveSpeed rather than a field of this instance.
    /// </summary>
    public float MoveSpeed{
        get {return GameplayParameters.MoveSpeed;}
        set { GameplayParameters.MoveSpeed = value;}}



    public float LayerThickness {
        get { return layerThickness; }}


    /// <summary>
    /// Starts at baseRadius in Setup and is the radius UpdateRoll passes to every wound surface and
    /// object.
    /// </summary>
    [ShowInInspector, ReadOnly] public float CalculatedRadius { get; private set; }

	public Transform Root {get { return root; }}
    private PlayerRoll player;

    /// <summary>
    /// Built once in Setup from the starting root rotation and baseRadius, and handed unchanged to
    /// every ApplyRadius call.
    /// </summary>
    private Matrix4x4 rollLocalMatrix;
    private Matrix4x4 rollWorldMatrix;

    public bool IsOnDeck => player.IsOnDeck;

    public bool IsCollectSurafceNow{ get; private set; }
    public bool IsSiliced{ get; private set;}

    private float angle;
    private float calculatedAngle;
    private float additveAngle;

    private Vector3 previousPosition;

    public void Awake()
    {
    }
    
    public void Setup(PlayerRoll playerRoll) 
    {
        player = playerRoll;
        LevelObject = playerRoll.CurrentRollLevelObject;

		// Initial geometry setup
		baseRadius = root.localScale.x * 0.5f;

		// With a root x scale of 1.2, baseRadius is 0.6 and the root becomes 1.2 wide in both x
		// and z, while keeping its y scale.
		CalculatedRadius = baseRadius;
		root.transform.localScale = new Vector3(CalculatedRadius * 2f, root.transform.localScale.y, CalculatedRadius * 2f);
		// Keeps only yaw, setting the world yaw to the negative of the current local yaw.
		transform.eulerAngles = new Vector3(0, -transform.localEulerAngles.y, 0);

        // Conjugating the rotation by these two translations makes it pivot about the point
        // baseRadius below the local origin; with baseRadius 0.5, the point (0, -0.5, 0) stays
        // fixed.
        rollLocalMatrix = Matrix4x4.Translate(-Vector3.up * baseRadius) * Matrix4x4.Rotate(Root.localRotation) * Matrix4x4.Translate(Vector3.up * baseRadius);
        rollWorldMatrix = Matrix4x4.Translate(-Root.position) * Matrix4x4.Scale(Root.lossyScale) * Matrix4x4.Rotate(Root.rotation) * rollLocalMatrix;

        // Applies the starting radius to anything already in the lists and places the light
        // blocker.
        UpdateRoll();
    }

    public Color EndRollColor { set { _endRollColor = value; } get { return _endRollColor; } }
    [SerializeField] private Color _endRollColor;
    [SerializeField] private Color _bonusEndColor;


    [SerializeField] private ParticleSystem moisture;
    [SerializeField] private ParticleSystem breakTrail;
    [SerializeField] private ParticleSystem speedTrail;
    [SerializeField] private ParticleSystem slap;
    [SerializeField] private ParticleSystem chargeParticle;
    public ParticleSystem ChargeParticle => chargeParticle;
    /// <summary>
    /// Holds -1 until the first EmissionBreak call, then the last requested state converted with
    /// ToInt, so a repeat request returns early.
    /// </summary>
    private int isEmissionBreak = -1;
    private bool isEmissionSpeed = false;

    /// <summary>
    /// Makes the moisture colour parse happen at most once, even when the hex string fails to
    /// parse.
    /// </summary>
    private bool _colorChanged = false;
    /// <summary>
    /// False until the first OnTouchYMin, which only sets it and shows the word.
    /// </summary>
    private bool isGoodStart = false;

    private Ingradient innerIngradient;

    public Ingradient InnerIngradient { set { innerIngradient = value; } }
    public bool IsHint { get; set; }

    [SerializeField] private Renderer highlitableMatFX;
    /// <summary>
    /// The renderer that glows when the roll is highlighted.
    /// </summary>
    public Renderer HighlitableMatFX => highlitableMatFX;
    /// <summary>
    /// Searches the children on every read; a child Ingradient makes the part Inner.
    /// </summary>
    public RollPartType PartType => GetComponentInChildren<Ingradient>() != null ? RollPartType.Inner : RollPartType.Outer;
    public SurfaceState State => player.IsRuning ? SurfaceState.Playable : SurfaceState.Rolled;
    /// <summary>
    /// A new FatMeter is built on each read from the number of entries in rolledSurfaces.
    /// </summary>
    public FatMeter FatMeter => new FatMeter(rolledSurfaces.Count);

    /// <summary>
    /// Where the particles of the spice sprinkled on this roll show.
    /// </summary>
    [HideInInspector] public Transform slicedSpicesParticlePos;

    /// <summary>
    /// isEmissionBreak is left as it was, so a later EmissionBreak with the last requested value
    /// still returns early.
    /// </summary>
    public void StopEmissionAll()
    {
        moisture.Stop();
        breakTrail.Stop();
    }

    /// <summary>
    /// For example, a first call with true stores the state, sets the colour and enables both
    /// emissions; a second true returns at once; then false disables both.
    /// </summary>
    public void EmissionBreak(bool emission)
    {
        if (isEmissionBreak == -1 || emission != isEmissionBreak.ToBool())
        {
            isEmissionBreak = emission.ToInt();
        }
        else
        {
            return;
        }
        
        var moistureEmission = moisture.emission;
        if(_colorChanged == false)
        {
            if(ColorUtility.TryParseHtmlString(GameBalance.MoistureColorInHex, out var color))
            {
                var main = moisture.main;
                main.startColor = new ParticleSystem.MinMaxGradient(color);
            }
            
            _colorChanged = true;
        }
        moistureEmission.enabled = emission;
        var breakEmission = breakTrail.emission;
        breakEmission.enabled = emission;
    }

    /// <summary>
    /// Only a change of value acts: a rise plays the speed trail with its children, a fall stops
    /// it, and each sets its flag in LevelsGameParameters.
    /// </summary>
    public void EmissionSpeed(bool emission)
    {
        if (emission != isEmissionSpeed && emission == true)
        {
            speedTrail.Play(true);
            LevelsGameParameters.isSpeedTrailPlayed = true;
        }
        else if (emission != isEmissionSpeed && emission == false)
        {
            speedTrail.Stop(true);
            LevelsGameParameters.isSpeedTrailStop = true;
        }
        isEmissionSpeed = emission;
        
    }

    /// <summary>
    /// Adding the surface to rolledSurfaces is what makes later UpdateRoll calls rewrap it and what
    /// counts it in the length totals.
    /// </summary>
    private void StartRoll(ComplexSurface rollingSurface, bool isDive)
    {
        LevelsGameParameters.CountPublishWasSiliced = 0;

        player.SurfaceChanged(rollingSurface);
        rollSurface = rollingSurface;
        rollSurface.SetRoll(this);
        rolledSurfaces.Add(rollSurface);

        rollSurafacePosition = rollSurface.transform.position;
        currentObjects = new HashSet<ComplexRollingObject>();
        
        if (rollSurface.IngredientType == ComplexSurface.IngredientTypes.Berry)
        {
            // A Berry ingredient is parented to the moisture emitter and squashed along x over
            // RollingTimeout; the tween's target is this roll.
            rollSurface.ingredient.transform.position = moisture.transform.position;
            rollSurface.ingredient.transform.parent = moisture.transform;
            rollSurface.ingredient.transform.DOScaleX(0f, GameBalance.GoodSpeed.RollingTimeout)
                .SetEase(GameBalance.GoodSpeed.Ease).SetTarget(this);
        }
        
        if (rollSurface.IngredientType == ComplexSurface.IngredientTypes.Matcha)
        {
            // The coroutine runs on the surface rather than on the roll, and the deck and mover
            // are halted for Matcha.
            rollSurface.StartCoroutine(DetectingBadTouch(0.25f));
            player.isMoveDeck = false;
            player.Mover.MoveSpeed = 0;
        }
            
    }

    /// <summary>
    /// Does nothing unless the current surface's collider is a trigger. Otherwise it requests
    /// aberration 0.5 every 0.05 s until detectTime has passed; with 0.25 that is about five
    /// requests. It then clears the aberration over 1 s only when the game state is None.
    /// </summary>
    private IEnumerator DetectingBadTouch(float detectTime)
    {
        if (rollSurface.ComplexCollider.isTrigger == false)
        {
            yield break;
        }

        float t = 0f;
        while (t < detectTime)
        {
            CamEffectsController.Instance.ChromaticAberration(0.5f, detectTime + 0.25f);
            
            yield return new WaitForSeconds(0.05f);
            t += 0.05f;
        }
        
        if (GameStateManager.State == GameState.None)
        {
            CamEffectsController.Instance.ChromaticAberration(0f, 1f);
        }
    }

    /// <summary>
    /// The surface is wound into the roll, which grows by a layer, and goes to the order.
    /// </summary>
    private void EndRoll(ComplexSurface rollingSurface)
    {
        // Update passes rollSurface itself, so the parameter keeps the surface for the order
        // updates after the field is cleared.
        rollSurface.SetRoll(null);
        rollSurface = null;
        // The radius grows before UpdateRoll so that every wound layer is rewrapped on the new
        // size; with radius 0.5 and thickness 0.1, the first finished surface makes it 0.6.
        CalculatedRadius += LayerThickness;
        UpdateRoll();
        player.RollingPhaseData.RollOrder.UpdateIngredient(rollingSurface);
        Order.Instance.UpdateIngredient(rollingSurface);
    }

    private HashSet<ComplexRollingObject> currentObjects;

    

    public LevelObject LevelObject { get; set; }
    public XSystem XSystem { get; set; }

    /// <summary>
    /// StartRoll adds a surface each time it becomes the roll surface, so these sums count every
    /// entry; Matcha counts as bad, every other type as good.
    /// </summary>
    public float TotalLenghtGoodSurfaces =>
        rolledSurfaces.Where(x => x.IngredientType != ComplexSurface.IngredientTypes.Matcha).Sum(x => x.LengthForLevel);

    public float TotalLenghtBadSurfaces =>
        rolledSurfaces.Where(x => x.IngredientType == ComplexSurface.IngredientTypes.Matcha).Sum(x => x.LengthForLevel);

    /// <summary>
    /// None sums every entry; any other type sums only entries of that type.
    /// </summary>
    public float GetLengthRollingSurface(ComplexSurface.IngredientTypes type)
    {
        float length = 0f;

        if(type == ComplexSurface.IngredientTypes.None)
            length = rolledSurfaces.Select(x => x.LengthForLevel).Sum();
        else
            length = rolledSurfaces.Where(x => x.IngredientType == type).Select(x => x.LengthForLevel).Sum();
        
        return length;
    }

    private List<ComplexSurface> rolledSurfaces = new List<ComplexSurface>();
    private List<ComplexRollingObject> rolledObjects = new List<ComplexRollingObject>();

    /// <summary>
    /// A light haptic plays on every call, before the first-touch check.
    /// </summary>
    public void OnTouchYMin()
    {

        MMVibrationManager.Haptic(HapticTypes.LightImpact);
        if (isGoodStart)
        {
            LevelsGameParameters.countOfText++;
            // countOfText starts cycling after the first touch; remainders 1, 2, 0 all show
            // ScreenGameplay's Good word; the counter is static, so the cycle carries across rolls.
            if (LevelsGameParameters.countOfText % 3 == 1)
            {
                UIScreens.Instance.GetElement<ScreenGameplay>().ShowWord(ScreenGameplay.WordType.Good);
            }

            if (LevelsGameParameters.countOfText % 3 == 2)
            {
                UIScreens.Instance.GetElement<ScreenGameplay>().ShowWord(ScreenGameplay.WordType.Good);
            }

            if (LevelsGameParameters.countOfText % 3 == 0)
            {
                UIScreens.Instance.GetElement<ScreenGameplay>().ShowWord(ScreenGameplay.WordType.Good);
            }
            

            return;
        }
        else
        {
            isGoodStart = true;
        }
        // Reached only on the very first touch, which does not advance countOfText.
        UIScreens.Instance.GetElement<ScreenGameplay>().ShowWord(ScreenGameplay.WordType.Good);

    }

    public void OnMoveUp()
    {

    }
    
    public void OnTouchYMax()
    {

    }

    /// <summary>
    /// Sizes the root's first child, which must exist. For example, radius 1.5 and thickness 0.2
    /// give halfRoll 1.4 and rayLength of about 0.238, used as both its z position and its z scale;
    /// at radius 0.5 the length is negative and the child is hidden.
    /// </summary>
    private void UpdateRoot()
	{
		const float innerOffset = 0.9238795f;
		float halfRoll = CalculatedRadius - LayerThickness / 2f;

		var lightBlocker = root.GetChild(0);

		float rayLength = ( halfRoll - innerOffset ) / 2f;
		lightBlocker.localPosition = new Vector3(0f, root.localPosition.y - 0.05f, rayLength );

		if( rayLength > 0.01f )
		{
			lightBlocker.gameObject.SetActive( true );
			lightBlocker.transform.localScale = new Vector3( 0.154f, 0.154f, rayLength );
		}
		else
		{
			lightBlocker.gameObject.SetActive( false );
		}
	}
	
    /// <summary>
    /// Passes the current radius and the Setup matrix to each wound surface and object, then
    /// updates the light blocker.
    /// </summary>
    private void UpdateRoll()
    {
        for (int i = 0; i < rolledSurfaces.Count; i++)
        {
            rolledSurfaces[i].ApplyRadius(CalculatedRadius, rollLocalMatrix);
        }

        for (int i = 0; i < rolledObjects.Count; i++)
        {
            rolledObjects[i].ApplyRadius(CalculatedRadius, rollLocalMatrix);
        }
        UpdateRoot();
    }

    public void Update()
    {
        // Coming onto a surface starts rolling it up; leaving it ends its roll.
        hoverSurface = GetHoverSurface();
        // EndRoll runs before StartRoll, so the radius grows before the new surface joins the
        // list; that surface is first rewrapped at the next EndRoll.
        if (hoverSurface != rollSurface)
        {
            if (rollSurface != null)
                EndRoll(rollSurface);
            if (hoverSurface != null)
                StartRoll(hoverSurface, false);
        }

        // Bounds is refreshed only while the current surface is open and otherwise keeps its last
        // value.
        if(rollSurface != null && rollSurface.IsOpen)
         UpdateBounds();

        // The surface is wound up to the furthest point the roll has reached on it.
        if (rollSurface != null)
        {
            // With ClipMin 0.1, ClipMax 0.9 and Normalize 0.4, a position of 0.3 keeps 0.4, while
            // 0.95 clamps to 0.9 and becomes the new Normalize.
            rollSurface.Normalize = Mathf.Max(rollSurface.Normalize, Mathf.Clamp(rollSurface.GetNormalizePosition(root.position), rollSurface.ClipMin, rollSurface.ClipMax));
            rollSurface.EvaluateRollup(rollSurface.Normalize);
        }
    }

    /// <summary>
    /// Keeps the collider's centre, triples x and z and fixes the height at 2; for example, 1 × 0.1
    /// × 4 becomes 3 × 2 × 12.
    /// </summary>
    private void UpdateBounds()
    {
       const float Multiplier = 3f;
       var bounds = rollSurface.ComplexCollider.bounds; 
       bounds.size = new Vector3( bounds.size.x * Multiplier, 2f, bounds.size.z * Multiplier );
       Bounds = bounds;
    }

    [ShowInInspector, ReadOnly]
    private ComplexSurface hoverSurface;
    [ShowInInspector, ReadOnly]
    private ComplexSurface rollSurface;
    private Vector3 rollSurafacePosition;
    /// <summary>
    /// The open surface under the roll's root.
    /// </summary>
    private ComplexSurface GetHoverSurface()
    {
        // The test point takes each bound's own centre y, so only x and z matter. With overlapping
        // surfaces the first in list order wins, and the result is null when none match.
        return LevelObject.Surfaces.FirstOrDefault(x => x.IsOpen && x.ComplexCollider.bounds.Contains(new Vector3(root.position.x, x.ComplexCollider.bounds.center.y, root.position.z)));
    }

    [Button("Get splited rolls")]
    public GameObject[] GetSplitedRolls()
    {
        // Cuts at the root along the roll's right axis.
        return SliceRoll(root.position, transform.right);
    }

    public void SetIngradient(GameObject ingradient)
    {
        // The field must already hold the object set through InnerIngradient. Each call replaces
        // it with a clone parented to this roll, so a second call clones the clone.
        innerIngradient =  Instantiate(innerIngradient, transform);
        innerIngradient.SetIngradient(ingradient);
    }

    public GameObject[] SliceRoll(Vector3 position, Vector3 direction)
    {
        GameObject[] dst = new GameObject[2];
        // The piece beyond the cut is a copy of the rolled body where the cut crosses the roll's
        // axis, and goes to the dish's slices; the roll itself is what is left.
        dst[0] = Instantiate(root.gameObject, root.position + Vector3.Project(position - root.position, direction), root.rotation, LevelObject.transform);
        dst[1] = gameObject;
        // LevelObject needs a SlicingSystem among its children; the returned array is the copy
        // followed by this roll's GameObject.
        LevelObject.GetComponentInChildren<SlicingSystem>().Container.Add(dst[0]);
        return dst;
    }

    /// <summary>
    /// Default until UpdateBounds first runs for an open roll surface.
    /// </summary>
    public Bounds Bounds { get; private set; }
}
