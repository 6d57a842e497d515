/*
 * Drives the knife in a fish-slicing game. After a countdown it launches the phase's fish onto
 * grabbers through a chain of timed tweens. Each frame it then moves the knife from touch drags,
 * raycasts from the camera through the knife to pick the slice under it, and grows that slice's
 * cut line. On release it finishes every grabbed slice and builds its cut mesh. Touch handlers,
 * the update loop and tween callbacks share the current slice, the current grabber and the tween
 * list, and Stop, Prepare and the line-exit handler end the listed tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class SlicePlayer : MonoBehaviour
{
    /// <summary>
    /// Static and reset to zero when the countdown ends.
    /// </summary>
    public static float sliceOffset =0; 
    [SerializeField] private Transform knifeRoot;
    [SerializeField] private float maxY;
    [SerializeField] private float minY;
    [SerializeField] private float moveYSpeed;
    [SerializeField] private float moveZSpeed;
    [SerializeField] private float diveMaxZVelocity;
    [SerializeField] private float diveMaxYVelocity;

    [SerializeField] private SliceGraber sliceGraber;
    [SerializeField] private Camera eyeAnchor;
    [SerializeField]
    private TextMeshPro counterLabel;

    [SerializeField]
    private GameObject defaultKnifePrefab;

    [SerializeField] private AnimationCurve cutWidthsCurve = AnimationCurve.Linear(0, 1, 1, 1);
    [SerializeField] private float durationDroping = 0.5f;
    [SerializeField] private SoundEffect timerSfx;
    [SerializeField] private SoundEffect slicedSfx;
    public GameObject effects;
    [SerializeField] private Transform downwardsKnife;
    [SerializeField] private Transform upwardsKnife;
    [SerializeField] private ObstaclesManager obstaclesManager;

    /// <summary>
    /// The player of the fish slicing; its trail's widths are read by every cut line.
    /// </summary>
    public static SlicePlayer SingletonStatic { get; private set; }
    /// <summary>
    /// Sixteen evenly spaced samples of the cut-width curve, filled in Awake.
    /// </summary>
    public float[] cutWidthsCurveBaked { get; private set; }
    public float DurationDroping => durationDroping;
    public bool IsSimulate { get; private set; }
    
    public bool IsDive { get; private set; }
    public SliceGraber CurrentSliceGraber { get; private set; }
    public List<SliceGraber> SliceGrabers { get; private set; }

    [Header("BestWords"), SerializeField]
    private string[] bestWords;
    [SerializeField]
    private string[] goodWords;
    [SerializeField] 
    private TMP_ColorGradient perfectWordsColorGradient;
    [SerializeField]
    private TMP_ColorGradient goodWordsColorGradient;
    /// <summary>
    /// Knife velocity for this frame, rebuilt in Move from the two tweened targets; the sign of its
    /// y picks the knife id.
    /// </summary>
    private Vector3 velocity;
    private Vector3 smoothVelocity;
    private Vector3 previusPosition;
    private SliceBaseKnife knife;
    /// <summary>
    /// True from the end of the countdown until the main launch tween completes or Stop runs; while
    /// it is false, Update only handles the Space toggle.
    /// </summary>
    private bool isLaunch;
    private FishSlicePhase fishSlicePhase;

    private Slice currentSlice;
    private float targetVelocityZ;
    private float targetVelocityY;
    private Vector3 eyeStartPosition;

    public Vector3 SmoothVelocity => smoothVelocity;

    public Slice CurrentSlice => currentSlice;
    public Transform KnifeRoot => knifeRoot;
    public SliceBaseKnife Knife => knife;
    public FishSlicePhase FishSlicePhase => fishSlicePhase;


    /// <summary>
    /// Puts the knife back at the player's position and the camera where Awake found it, zeroes the
    /// forward target and ends all listed tweens.
    /// </summary>
    public void Prepare()
    {
       this.knifeRoot.position = transform.position;
       eyeAnchor.transform.position = eyeStartPosition;
       targetVelocityZ = 0f;
       KillAllTweeners();
    }
    public Vector3 Velocity => velocity;
    public Transform DownwardsKnife => downwardsKnife;
    public Transform UpwardsKnife => upwardsKnife;
    public ObstaclesManager ObstaclesManager => obstaclesManager;

    /// <summary>
    /// The knife going up cuts from below; otherwise the knife cuts downwards.
    /// </summary>
    public SlicePhysic.KnifeId CurrentKnifeId => velocity.y > 0 ? SlicePhysic.KnifeId.Upwards : SlicePhysic.KnifeId.Downwards;

    /// <summary>
    /// Launch tweens, kept so they can all be ended together.
    /// </summary>
    List<DG.Tweening.Tweener> tweeners = new List<Tweener>();

    private void Awake()
    {
        // The last instance to wake becomes the static singleton.
        SingletonStatic = this;
        eyeStartPosition = eyeAnchor.transform.position;
        SliceGrabers = new List<SliceGraber>();
        // Samples land at i/15, so sample 0 reads the curve at 0 and sample 15 at 1; the default
        // flat curve gives 1 everywhere.
        cutWidthsCurveBaked = new float[16];
        for (int i = 0; i < cutWidthsCurveBaked.Length; i++)
            cutWidthsCurveBaked[i] = cutWidthsCurve.Evaluate(i / (cutWidthsCurveBaked.Length - 1f));
    }

    /// <summary>
    /// Takes the level's slices to cut; the grabbers the player launches hold them.
    /// </summary>
    public void Initialize(FishSliceLevel level, bool isSimulate, bool isDive)
    {
        Prepare();
        IsSimulate = isSimulate;
        IsDive = isDive;
        // Emptying the list means EndCut in this run handles only grabbers added after this call.
        SliceGrabers.Clear();
        sliceGraber.Prepare(this);
        CurrentSliceGraber = sliceGraber;
    }

    public void StopSimulate()
    {
        IsSimulate = false;
        Stop();
    }

    public void LaunchPhysicsKnife(GameObject knifePrefab)
    {
        SetKnife(knifePrefab);
    }

    /// <summary>
    /// Carries the knife with the cut slices down to the drop position.
    /// </summary>
    public void PlayFinish(Vector3 position)
    {
        Stop();
        // This tween is not put in the tween list, so Stop and Prepare do not end it.
        knifeRoot.DOMove(position, durationDroping);
    }

    /// <summary>
    /// Touch handlers are subscribed only while the component is enabled, and OnDisable removes the
    /// same three.
    /// </summary>
    private void OnEnable()
    {
        GameEvents.touchEnded += OnEndDragEvent;
        GameEvents.touchStarted += OnBeginDragEvent;
        
        GameEvents.touchMoved += OnDragEvent;
        
    }



    private void OnDisable()
    {
        GameEvents.touchEnded -= OnEndDragEvent;
        GameEvents.touchStarted -= OnBeginDragEvent;
        
        GameEvents.touchMoved -= OnDragEvent;
    }
  

    private void OnEndDragEvent(PointerEventData eventData)
    {
        // Ends the dive when the touch lifts, unless the launch is running with no slice under the
        // knife.
        if (isLaunch==false || this.CurrentSlice!=null)  IsDive = false;
    }

    private void OnBeginDragEvent(PointerEventData eventData)
    {
        // Starts diving on touch down under the same condition, so during a launch a touch changes
        // dive state only while a slice is under the knife.
        if (isLaunch==false || this.CurrentSlice!=null) IsDive = true;
    }
    
    public Vector3 GetPoint(Slice slice)
    {
        // Takes half of the unit direction of the slice's full line, laid onto the XZ plane, plus
        // one unit forward. A full line of (2, 0) gives (0.5, 0), so the point sits 0.5 along X
        // and 1 along Z from the slice.
        var normal = slice.CurrentLine.FullLine.normalized / 2;
        return slice.transform.position + new Vector3(normal.x, 0, normal.y) + Vector3.forward;
    }

    private float GetSpeedY()
    {
        if (IsDive == false)
        {
            // Mathf.Lerp clamps its factor, so the speed scales from 0 at minY to moveYSpeed at
            // maxY. With minY 0, maxY 10 and the camera at y 5, it is half of moveYSpeed.
            return Mathf.Lerp(0, moveYSpeed, (eyeAnchor.transform.position.y - minY) / (maxY - minY));
        }
        else
        {
            return 0;
        }
    }
    private float GetSpeedZ()
    {
        if (IsDive == false)
        {
            return 0;
        }
        else
        {
            // Diving pushes forward at the fixed maximum, and Move tweens the forward target
            // toward this value.
            return diveMaxZVelocity;
        }
    }

    private void OnDragEvent(PointerEventData eventData)
    {
        if (IsDive == false)
        {
            // A drag sets the vertical target from this event's pointer delta; Move then eases it
            // back toward zero over one second.
            targetVelocityY = eventData.delta.y * this.GetSpeedY(); 
        }
       
    }
    

    /// <summary>
    /// Stores the phase and starts the launch coroutine; Update stays idle until the countdown
    /// ends.
    /// </summary>
    public void Launch(FishSlicePhase fishSlicePhase)
    {
        this.fishSlicePhase = fishSlicePhase;
        StartCoroutine(DoLaunch());
    }

    IEnumerator DoLaunch()
    {
        // Launch time is the number of fish slices divided by the level's factor.
        var duration = fishSlicePhase.FishSlices.Length / fishSlicePhase.Level.additionalFormula;

        // Steps the video-close routine once per frame until it finishes, before the countdown
        // starts.
        var focusOut = GameEvents.OnVideoClose();
        while (focusOut.MoveNext())
        {
            yield return null;
        }
        
        // Counts 3, 2, 1, 0, one second per step, with a tick sound and a pop of the label to 1.2
        // scale over 0.35 s and back to 1.
        var coundown = new float[] { 3, 2, 1, 0 };
        foreach (var time in coundown)
        {
            timerSfx.Play();
            counterLabel.text = $"{time}";
            // Killing the previous pop triggers its OnKill, which resets the scale before the new
            // pop starts.
            counterLabel.transform.DOKill();
            counterLabel.transform.localScale=Vector3.one;
            counterLabel.transform.DOScale(Vector3.one * 1.2f, 0.35f).OnComplete(() =>
            {
                counterLabel.transform.DOScale(Vector3.one , 0.35f);
            }).OnKill(() =>
            {
                counterLabel.transform.localScale = Vector3.one;
            });
            
            GameEvents.StartGameCountdown(time);
            yield return new WaitForSeconds(1);
        }
        SlicePlayer.sliceOffset = 0;
        counterLabel.text = string.Empty;
        GameEvents.StartGame();

        var progress = 1f;
        SliceGraber.counter = 0;
        isLaunch = true;
        // Main launch tween: progress runs from 1 to 0 over the launch time in fixed updates, and
        // its completion ends the launch.
        var t = DOTween.To(() => progress, (value) =>
        {
            progress = value;
        }, 0, duration).From(1).SetDelay(0.25f).SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed).OnComplete(() =>
        {
            isLaunch = false;
        });
        tweeners.Add(t);
        var skipSlice = 1;
        var slices = fishSlicePhase.FishSlices ;
        // Stops one short of the end because each step reads slice i and i + 1. With five slices,
        // i runs from 0 to 3 and only i = 3 is last.
        for (int i = 0; i < slices.Length - 1; i += skipSlice)
        {
            if (slices[i].isBad)
            {
                continue;
            }
            // Copies i because the lambda below runs later, and a for loop shares one variable
            // across iterations.
            var index = i;
            var isLast = i + skipSlice >= slices.Length - 1;
            // Launch force is the mean of this slice's and the next one's train force.
            var trainForce = (slices[i].TrainForce+ slices[i + skipSlice].TrainForce) / 2; 
            
            var eyeAnchorPos = eyeAnchor.transform.position;
            // Scaled by the camera's x plus y over maxY, read now rather than when the tween
            // completes.
            var mag = trainForce * (((eyeAnchorPos.x + eyeAnchorPos.y)) / (maxY));
            fishSlicePhase.Level.fishSliced += 1;
            // All these tweens start in the same frame, and each drives progress toward i over the
            // slice count. After a 0.1 s delay and 0.8 s, each hands its fish to the grabber that
            // Grab returns, with upward force mag.
            var tweener = DOTween.To(() => progress, (value) =>
            {
                progress = value;
            }, i / (float) slices.Length, 0.8f).SetDelay(0.1f).SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed).OnComplete(() =>
            {
                var sliceGraber = this.sliceGraber.Grab(mag * new Vector2(0,1), isLast);
                sliceGraber.SetFish(slices[index]);
                sliceGraber.SetFishColors();
            }).OnKill(() =>
            {
                
            });
            tweeners.Add(tweener);

        }
        


    }

    /// <summary>
    /// Ends all listed tweens and the launch; Update then stops cutting and moving.
    /// </summary>
    public void Stop()
    {
        KillAllTweeners();
        isLaunch = false;
    }

    public void Update()
    {
        // Order matters: a release is handled before cutting, cutting uses the slice found in the
        // previous frame, and the knife moves last.
        if (isLaunch)
        {
            EndCut();
            Cut();
            DetectSlice();
            MoveCamera();
            Move();
        }

        // Space toggles dive in any state, outside the launch check.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            IsDive = !IsDive;
        }
    }

    /// <summary>
    /// A null prefab means the default knife, and any previous knife object is destroyed before the
    /// new one is made under the knife root.
    /// </summary>
    public void SetKnife(GameObject knifePrefab)
    {
        var _knifePrefab = defaultKnifePrefab;

        if (knifePrefab != null)
        {
            _knifePrefab = knifePrefab;
        }

        if (knife != null)
            Destroy(knife.gameObject);
        knife = Instantiate(_knifePrefab, knifeRoot).GetComponent<SliceBaseKnife>();
        knife.Prepare(this);
    }

    private void MoveCamera()
    {
        // Moves the camera along world Z, opposite to the knife's forward velocity.
        eyeAnchor.transform.Translate(0, 0, -velocity.z * Time.deltaTime, Space.World);
    }

    private void Move()
    {
        var dampVelocity = Vector3.one * 0.01f;
        // dampVelocity is re-created every frame, so SmoothDamp does not keep its velocity between frames.
        this.smoothVelocity = Vector3.SmoothDamp(smoothVelocity, velocity, ref dampVelocity, 0.5f);
        
       // Each frame starts two new tweens tagged with the knife root: the vertical target eases to
       // zero over one second, and the forward target eases to the dive speed over half a second.
       // They change the targets on later updates, not on this line.
       _ = DOTween.To(() => targetVelocityY, (value)=>this.targetVelocityY=value,0,1f).SetTarget(knifeRoot);
       _ = DOTween.To(()=> targetVelocityZ,(value)=>this.targetVelocityZ=value,GetSpeedZ(),0.5f).SetTarget(knifeRoot);
        velocity = new Vector3(0, this.targetVelocityY, this.targetVelocityZ);

        DotweenUtil.DampClamp(ref velocity.x, 20, 1f);

        // Vertical motion is clamped to minY..maxY: with maxY 5, y at 4.9 and a step of 0.3, the
        // knife stops at 5. Forward motion has no bound.
        var y = velocity.y * Time.deltaTime;
        var z = velocity.z * Time.deltaTime;
        var y1 = Mathf.Clamp(knifeRoot.position.y + y, minY, maxY);
        knifeRoot.position = new Vector3(knifeRoot.position.x, y1, knifeRoot.position.z);
        knifeRoot.Translate(0, 0, z, Space.World);
    }

    private void DetectSlice()
    {
        var isOverSlice = false;
        // Ray from the camera through the knife's screen position, so it picks the slice that lies
        // under the knife on screen.
        var ray = eyeAnchor.ScreenPointToRay(eyeAnchor.WorldToScreenPoint(knifeRoot.position));


        // At collider level 1 the raycast branch is skipped and isOverSlice stays false, so the
        // reset below runs.
        if (GameConfig.Instance.Settings.Graphics.Collider.Level == 1)
        {
            DetectPhisycSlice();
        }
        else
        {
            if (Physics.Raycast(ray, out var hit, 300))
            {
                sliceGraber.visual.ShowVisual();
                var hitSlice = hit.collider.GetComponentInParent<Slice>();
                // Returns with the state unchanged when the hit has no slice, the slice is already
                // selected or has no visual, or it is already current; the reset below is then
                // skipped too.
                if (hitSlice == null || hitSlice.IsSelected || hitSlice.visual == null || this.currentSlice == hitSlice) return;
                var newSlice = hitSlice != this.currentSlice;
                currentSlice = hitSlice;
                if (GameConfig.Instance.Settings.Graphics.SliceFinger.Level >= 1)
                {
                    // At finger level 1 or more, the current grabber is drawn to the knife.
                    CurrentSliceGraber.Magnet(this.knifeRoot.position);
                }

                if (newSlice)
                {
                    this.BeignCut();
                }

                isOverSlice = true;
            }
            else if (currentSlice != null)
            {
                // A miss while a slice is current runs the line-exit handling before the reset.
                OnExitLine(currentSlice.CurrentLine);
            }
        }

        // Reset: drops the current slice, cancels the grabber's slice and draws the grabber to the
        // knife.
        if (isOverSlice == false)
        {
            currentSlice = null;
            CurrentSliceGraber.CancelSlice();
            CurrentSliceGraber.Magnet(this.knifeRoot.position);
        }
    }

    private void DetectPhisycSlice()
    {
    }

    /// <summary>
    /// Switches grabbers: the old one loses its magnet and parent, and the new slice's grabber
    /// rides under the knife root, flips and begins slicing. This player then subscribes to the
    /// slice's line events before starting its cut.
    /// </summary>
    private void BeignCut()
    {
        if (this.CurrentSlice != null)
        {
            if (CurrentSliceGraber != null)
            {
                CurrentSliceGraber.ResetMagnet();
                CurrentSliceGraber.SetParent(null);
            }

            CurrentSliceGraber = this.CurrentSlice.Grabber;

            CurrentSliceGraber.SetParent(this.knifeRoot);
            CurrentSliceGraber.Flip();
            CurrentSliceGraber.BeginSlice();
            this.CurrentSlice.OnEnterLine += OnEnterLine;
            this.CurrentSlice.OnUpdateLine += OnUpdateLine;
            this.CurrentSlice.OnExitLine += OnExitLine;
            this.CurrentSlice.BeginCut(this);
        }
    }

    private void OnExitLine(Slice.Line line)
    {
        var halfSlice = (Slice.Line.TotalSlice / 2);

        // Ends every listed tween without completing it, so any launch grabs still pending are not
        // made.
        this.KillAllTweeners();

        var sliceGrabersPos = CurrentSliceGraber.transform.localPosition;
        
        // The target is down by half a slice less the grabber's own y: with a slice total of 1 and
        // GetPosY 0.2, that is y = -0.3. At 60 fps, each call covers about a sixth of the gap.
        var pos = Vector3.down * (halfSlice + -CurrentSliceGraber.GetPosY());
        CurrentSliceGraber.transform.localPosition = Vector3.Lerp(sliceGrabersPos , pos,
            Mathf.Clamp01(Time.deltaTime * 10));
    }

    private void OnUpdateLine(Slice.Line line)
    {
        // Scores a good update once. Past the visual line's release start it counts 3 and shows a
        // best word, otherwise 2 and a good word; the flag is then cleared.
        if (line.IsUpdateGood)
        {
            var visualLine = CurrentSlice.VisualLine;
            
            if (CurrentSlice.CurrentLine.Release > visualLine.releaseXStart)
            {
                this.CurrentSliceGraber.CutCount(3);
                this.CurrentSliceGraber.PlayerWord(this.perfectWordsColorGradient, this.bestWords);
            }
            else
            {
                this.CurrentSliceGraber.CutCount(2);
                this.CurrentSliceGraber.PlayerWord(this.goodWordsColorGradient, this.goodWords);
            }

            line.IsUpdateGood = false;
        }
    }

    private void OnEnterLine(Slice.Line line)
    {
        if (CurrentSliceGraber != null)
        {
            // On entering a line, the grabber moves under the player itself, its visual is hidden
            // and it gets the ground-collision call.
            CurrentSliceGraber.SetParent(this.transform);
            CurrentSliceGraber.visual.HideVisual(true);
            CurrentSliceGraber.OnCollisionGround();
        }
    }

    private void Cut()
    {
        if (!isLaunch) return;
        var ray = eyeAnchor.ScreenPointToRay(eyeAnchor.WorldToScreenPoint(knifeRoot.position));

        if (this.currentSlice != null)
        {
            // Slice normal turned into a world direction in the XZ plane.
            var normal = currentSlice.CurrentLine.SliceNormal.normalized;
            var normalT = currentSlice.transform.TransformVector(new Vector3(normal.x, 0, normal.y));
            
            var p = GetPoint(currentSlice);
            var t = currentSlice.transform;
            // Plane through the slice's guide point, facing the slice's right axis.
            var plane = new Plane(t.right, p);
            // Trigger colliders count for this hit.
            if (Physics.Raycast(ray, out var hit, 300, ~0, QueryTriggerInteraction.Collide))
            {
                var offset = plane.Release(hit.point);
                // Release is the hit offset's length along the normal in XZ, as a fraction of a
                // full slice.
                var release = Mathf.Abs( (offset.x * normalT.x + offset.z* normalT.z) / Slice.Line.TotalSlice);

                var line = this.currentSlice.CurrentLine;

                // A reading smaller than the stored release marks the stroke as going back.
                if (line.Release > release)
                {
                    line.IsReverse = true;
                }
                else
                {
                    line.IsReverse = false;
                }
                // Release never drops and grows by at most a quarter of the full line per frame.
                // With stored 0.2 and line length 0.8, a reading of 0.7 gives 0.4, and a reading
                // of 0.1 keeps 0.2.
                line.Release = Mathf.Clamp(release, line.Release, line.Release + Mathf.Abs(currentSlice.CurrentLine.FullLine.magnitude/4));
                CurrentSliceGraber.visual.ShowVisual();
                
                
                currentSlice.Cut(this);
            }
            else
            {
                // On a miss, the grabber is drawn to the knife and its cut count undone; at
                // collider level 0 the visual is also hidden and tweens ended.
                if (CurrentSliceGraber != null)
                {
                    CurrentSliceGraber.Magnet(this.knifeRoot.position);
                    CurrentSliceGraber.UnCutCount();
                }

                if (GameConfig.Instance.Settings.Graphics.Collider.Level == 0)
                {
                    CurrentSliceGraber.visual.HideVisual();
                    KillAllTweeners();
                }

                // Exiting does not clear the current slice, so the block below still runs this
                // frame.
                this.OnExitLine(this.currentSlice.CurrentLine);
            }
        }

        if (this.currentSlice != null)
        {
            var normal = currentSlice.CurrentLine.SliceNormal.normalized;
            // The grabber that belongs to the current slice becomes current here every frame.
            CurrentSliceGraber = currentSlice.Grabber;

            var p = GetPoint(currentSlice);
            var t = currentSlice.transform;
            var plane = new Plane(t.right, p);
            CurrentSliceGraber.visual.Draw(new Vector2(normal.x, normal.y));
            if (Physics.Raycast(ray, out var hit, 300, ~0, QueryTriggerInteraction.Collide))
            {
                var offset = plane.Release(hit.point);

                var itemRes = offset.normalized;
                // Recomputes Release and clamps it to 0..1; as above, it can only grow.
                currentSlice.CurrentLine.Release = Mathf.Clamp01(Mathf.Max(currentSlice.CurrentLine.Release,
                    Vector3.Dot(t.right, itemRes + Vector3.right + Vector3.forward) *
                    (currentSlice.CurrentLine.HalfMagnitude)));
                currentSlice.Cut(this);
            }
        }
    }

    private void EndCut()
    {
        if (isLaunch == false ) return;
        // Acts only on the frame the primary mouse button is released; every grabber collected
        // this run is then finished.
        if (Input.GetMouseButtonUp(0))
        {
            foreach (var grabber in SliceGrabers)
            {
                var s = grabber.Slice;
                if (s == null)
                {
                    Debug.LogError("!sl.IsSelected");
                    continue;
                }

                s.Selected();
                s.EndCut(this);
                // The slice sound plays only when some cut was made.
                if (s.CurrentLine.Release != 0)
                {
                    slicedSfx.Play();
                }

                s.Grabber.Drop();
                s.CurrentLine.Dispose();

                if (s.Visual != null)
                {
                    // After a 0.2 alignment, the view gets its mesh. At slice graphics level 2 it
                    // is the cut surface and box from the line's two chains, otherwise a strip of
                    // the normalized points.
                    s.Visual.Align(0.2f, (view) =>
                    {
                        
                        try
                        {
                            if (GameConfig.Instance.Settings.Graphics.Slice.Level == 2)
                            {
                                view.visualLine.visualPlane.GetComponent<SliceRender>()
                                    .PopulateMesh(s.CurrentLine.LeftChain, s.CurrentLine.RightChain, Slice.Line.TotalSlice, s.VisualLine.visualPlane.width,Slice.Line.TotalSlice,true);
                            }
                            else
                            {
                                // Turns the first-to-last direction in YZ into an angle from up
                                // divided by 180: straight up gives 0, along Z gives 0.5 and
                                // straight down gives 1.
                                var dir = (s.CurrentLine.Points[^1].Pos - s.CurrentLine.Points[0].Pos).normalized;
                                var angle01 = Vector2.Angle(Vector2.up, new Vector2(dir.y, dir.z)) / 180;

                                view.PopulateMesh(s.CurrentLine.NormalizedPoints, 0.02f, Slice.Line.TotalSlice,
                                    angle01);
                            }

                            view.Length = s.CurrentLine.Release;
                            
                            view.ShowVisual(false);
                            
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    });
                }
                else
                {
                    Debug.LogError(" s.Visual IS NULL");
                }
            }

            // Once all grabbers are finished, the counter, the list and the current slice are
            // reset, so the next touch starts with no slice.
            SliceGraber.counter = 0;

            this.SliceGrabers.Clear();
            this.currentSlice = null;
        }
    }

    /// <summary>
    /// Kill(false) ends each tween without jumping it to its end, so OnComplete callbacks do not
    /// run; the list is then emptied.
    /// </summary>
    private void KillAllTweeners()
    {
        foreach (var item in tweeners)
        {
            if (item != null)
                item.Kill(false);
        }

        tweeners.Clear();
    }
}
