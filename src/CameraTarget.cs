/*
 * Keeps a camera rig at a fixed offset from a linked player, and can also fly the rig along a
 * bezier path. Setup links the player, and until that happens LateUpdate and the gizmo drawing do
 * nothing. Each LateUpdate puts the rig at the player's position plus cameraOffset and turns
 * eyeAnchor to face the player. StartMove tweens the rig's transform with BezierBase.DoMoveFroward
 * and reports progress through IsMoving.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CameraTarget : MonoBehaviour {
    [SerializeField]
    private Vector3 cameraOffset;
    
    [SerializeField]
    private float defaultHeightLevel;
    
    [SerializeField]
    private float radiusChangeFactor;
    
    [SerializeField]
    private float lerpSpeed;
    
    private PlayerRoll player;
    private Transform camera;
    private float startingRadius;
    private Vector3 displacement;
    
    [SerializeField]
    private Camera eyeAnchor;

    private Vector3 cameraEffects;
    public AnimationCurve speedUpCurve;
    public AnimationCurve breakUpCurve;
    private Tweener speedUpTweener;
    private Tweener speedBreakTweener;
    private Tweener noiseTweener;
    private float radius;

    [SerializeField]
    private float moveDuration = 1f;

    public bool IsMoving { get; private set; }

    /// <summary>
    /// Flies the camera along the path; IsMoving holds until it arrives.
    /// </summary>
    public void StartMove(BezierBase path)
    {
        // IsMoving turns true before the tween starts, so a caller polling it sees true right
        // after this call. OnComplete clears it only when the tween finishes normally.
        IsMoving = true;
        path.DoMoveFroward(transform, moveDuration).OnComplete(() => IsMoving = false);
    }

    /// <summary>
    /// Puts the rig in a fixed pose at (0, 30, 34), pitched 50 degrees down, and moves any linked
    /// player back to the world origin.
    /// </summary>
    public void Prepare() {
        this.transform.position = new Vector3(0, 30, 34);
        this.transform.eulerAngles = new Vector3(50, 0, 0);
        if(this.player != null)
            this.player.transform.position = Vector3.zero;
    }
    
    private void Awake() {
        var shake = new EffectHolderHelper.EffectHolder
        {
            targetOffset = new Vector3[3],
            duration = 1.2f,
            simulationSpeed = 1,
            strength = 0.3f,
            vib = 0
        };

        shake.targetOffset[0] = new Vector3(250, 0, 0);
        shake.targetOffset[1] = new Vector3(0, -0, -200);
        shake.targetOffset[2] = new Vector3(10, -0, 0);
        
        // Calling Prepare here means the rig starts in the fixed pose before any player is linked.
        this.Prepare();
    }
    
    public void UpdateSpeed(float percentOfBoost, float speedOfUpdate = 1) {
    }

    public void SpeedUp(float duration, float lenght)
    {
    }

    public void Break(float duration)
    {
    }

    public void Noise() {
    }

    public void Drop(float strenght) {
    }
    
    
    private void Start() {
        
    }
    
    float GetRadius() {
        return this.startingRadius;
    }

    /// <summary>
    /// Links the player that LateUpdate and SetCameraPosition follow from now on.
    /// </summary>
    public void Setup(PlayerRoll playerRoll) {
        this.player = playerRoll;
        this.startingRadius = GetRadius();
    }

    /// <summary>
    /// Runs after every Update, so it uses the player's final position for the frame. For example,
    /// a player at (2, 0, 5) with an offset of (0, 10, -8) puts the rig at (2, 10, -3).
    /// </summary>
    private void LateUpdate() {
        if(this.player == null)
            return;
        
        this.transform.position = CalculateCamPos();
        this.eyeAnchor.transform.LookAt(this.player.transform);
    }

    private Vector3 CalculateCamPos() {
        return this.player.transform.position + cameraOffset;
    }

    public void SetActive(bool active) {
        // With no eyeAnchor assigned, this call does nothing.
        if(this.eyeAnchor == null)
            return;
        this.eyeAnchor.gameObject.SetActive(active);
    }
    
    
    /// <summary>
    /// Snaps the rig once, after the next physics step has moved the player, then waits one more
    /// frame before ending. It needs a linked player, because unlike LateUpdate it does no null
    /// check.
    /// </summary>
    public IEnumerator SetCameraPosition() {
        yield return new WaitForFixedUpdate();
        this.transform.position = this.player.transform.position + cameraOffset;
        this.eyeAnchor.transform.LookAt(this.player.transform);
        yield return null;
    }
    
    [ContextMenu("Setup")]
    private void SetupOffset() {
    }

    private void OnDrawGizmos() {
        if(this.player == null)
            return;
        Gizmos.DrawLine(this.transform.position, this.player.transform.position);
    }
}
