/*
 * Drives a knife that cuts a roll into pieces, one cut per pass of a coroutine that restarts
 * itself. Prepare or Wait starts PrepareSlice. PrepareSlice poses the knife, place and camera with
 * DOTween, then waits until Update sees the mouse released, or autoplay is on. It then calls
 * OnSlicied, which cuts, plays effects and records one piece. The number of recorded pieces is the
 * cut step. Once it reaches the number of sticks on the phase's knife path, End hands over to the
 * finish sequence. Flags such as isPossibleSlice, isSliced and isGuillotineSlice carry state
 * between the coroutine and Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using System.Linq;

public partial class PlayerKnife : MonoBehaviour
{
    [SerializeField]
    private Transform knifeRoot;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Transform knifeOrgin;
    [SerializeField]
    private Transform placeOrgin;
    [SerializeField]
    private Transform cameraPivot;
    [SerializeField]
    private string slcieClip, parepareClip, endClip;
    [SerializeField]
    private float duration;
    [SerializeField]
    private float speedReturnPrepare;
    [SerializeField, Range(0, 1)]
    private float normalizeSlice;
    [SerializeField, Range(0, 1)]
    private float normalizeEffect;
    private float time;
    private bool isPossibleSlice;
    private bool isPossibleEff;
    [SerializeField]
    private GameObject sliceFx;
    private bool isInputEnable;
    private bool isSliced;
    private bool isEndSicle;
    /// <summary>
    /// Holds the pieces kept from each cut. Its count is the cut step, so Prepare must create it
    /// before any PrepareSlice runs.
    /// </summary>
    private List<GameObject> slicedRolls;
    private DropEffector _dropEffector;
    /// <summary>
    /// Kept across the chained PrepareSlice calls; Update adds it to the guillotine-zone tolerance.
    /// </summary>
    private float _rollsOffset;
    [SerializeField]
    private Inventory.Item _defaultItem;
    private bool _autoPlay;

    public Transform CameraPivot => cameraPivot;


    /// <summary>
    /// Update sets this when the last cut lands in the zone on a non-inner stick. It survives into
    /// End, which then skips OnLastSushiCut, and is cleared only after the next cut's knife is
    /// ready.
    /// </summary>
    private bool isGuillotineSlice;

    private float timeMod;
    private bool timeToNull;
    private float time2;
    private bool isShowedTutorial;

    /// <summary>
    /// Handles to the running tweens, so a new pose can kill them before starting fresh ones.
    /// </summary>
    private Tweener knifeTweener, placeTweener, cameraTweener;

    private Color _color;
    [SerializeField]
    private ParticleSystem _sliceEffect;
    private int _cutStep;
    [SerializeField]
    private float _durationFix;
    private float _defaultDuration;
    [SerializeField] 
    private float _minDuration;

    private bool isSliceProcces;

    /// <summary>
    /// Waits for a pickup to settle and then starts the cuts. Every wait checks IsInPickUpProcess
    /// and leaves the coroutine as soon as the pickup has ended.
    /// </summary>
    public IEnumerator Wait()
    {
        SetKnifeDuration();
        // Gives the pickup up to three frames to report that it has ended before watching the
        // knife tween.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerManager.Instance.playerRoll.IsInPickUpProcess == false)
            {
                print("PickUpEnded");
                yield break;

            }
            yield return null;
            
        }
        while (knifeTweener.IsPlaying())
        {
            yield return null;
            if (PlayerManager.Instance.playerRoll.IsInPickUpProcess == false)
            {
                print("PickUpEnded");
                yield break;

            }
        }
        animator.SetBool("Hit", false);
        // With nothing stashed there is no roll to cut, so the knife stays idle.
        if (PlayerManager.Instance.playerRoll.StashRolls.Count <= 0)
        {
            yield break;
        }
        print("Awaiting");
        
        // Slow approach: the place moves to z -7.5 over 0.7 s while the camera pivot drops to the
        // knife's height.
        placeTweener = placeOrgin.DOLocalMoveZ(-7.5f, 0.7f);
            cameraTweener = cameraPivot.DOMoveY(knifeOrgin.transform.position.y, 0.65f);
            PlayerManager.Instance.AllowTalkt();
            while (placeTweener.IsPlaying() && Input.GetMouseButton(0) == false)
            {
            yield return null;
            if (PlayerManager.Instance.playerRoll.IsInPickUpProcess == false)
                {
                    print("PickUpEnded");
                    animator.SetBool("Hit", false);
                    yield break;

                }

            }
            // If the press came before the approach finished, the slow tweens are swapped for the
            // quick cutting pose (z -9.8 in 0.14 s, camera 0.92 below the knife), the same pose
            // PrepareSlice uses.
            if (placeTweener != null && placeTweener.IsPlaying())
            {
            placeTweener.Kill();
            placeTweener = placeOrgin.DOLocalMoveZ(-9.8f, 0.14f);
                cameraTweener.Kill();
            cameraTweener = cameraPivot.DOMoveY(knifeOrgin.transform.position.y - 0.92f, 0.13f);
            }
            print("Continue");
            // Returns when the first PrepareSlice finishes; it does not wait for later cuts, which
            // run as separate coroutines.
            yield return StartCoroutine(PrepareSlice(0f, false));
    }

    /// <summary>
    /// Puts the place and knife in the same start pose that PrepareSlice resets to.
    /// </summary>
    private void Awake()
    {
        placeOrgin.localPosition = new Vector3(placeOrgin.localPosition.x, placeOrgin.localPosition.y, -7.5f);
        knifeOrgin.localPosition = new Vector3(knifeOrgin.localPosition.x, 0.5f, knifeOrgin.localPosition.z);
    }

    /// <summary>
    /// Scales the animator so the current layer-0 state plays in 0.35 s: a 0.7 s clip gives speed
    /// 0.7 / 0.35 = 2.
    /// </summary>
    private void SetKnifeDuration()
    {
        var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        var neededDuration = 0.35f;
        var clipDuration = stateInfo.length;
        animator.speed = clipDuration / neededDuration;
    }

    private void KnifeServingCutSfx() =>
        AudioManager.Instance.PlaySfx(AudioData.KnifeServingCut);

    /// <summary>
    /// Sets up one cut. It returns at once, and asks for the next cutting data and ends the knife,
    /// when the cut step has passed the last stick of the knife path. Otherwise it re-poses the
    /// knife, waits for the release that sets isSliced, cuts, and after the knife's stroke starts
    /// the next cut.
    /// </summary>
    public IEnumerator PrepareSlice(float rollsOffset, bool auto)
    {
        // Example: with a three-stick path, the chain stops once three pieces have been recorded.
        SetCutStep();

        if (_cutStep >= PlayerManager.Instance.playerRoll.RollingPhaseData.KnifeCutPath.Sticks.Length)
        {
            PlayerManager.Instance.playerRoll.RollingPhaseData.GetDataForNextCuttingProcess(false);
            End();
            yield break;
        }

        // Velocity control stays off while the knife is posed and comes back after the cut is
        // taken.
        PlayerManager.Instance.playerRoll.GetComponent<RollVelocityController>().enabled = false;
        // Clearing isPossibleSlice keeps Update from taking a release until the knife is ready.
        isPossibleEff = false;
        isPossibleSlice = false;
        time = 0;
        time2 = 0;
        _rollsOffset = rollsOffset;
        knifeTweener.Kill();
        placeTweener.Kill();
        cameraTweener.Kill();
        // The animator object is off during the pose reset. The knife root is held at identity
        // rotation for at least 0.1 s, then its rotation is restored.
        animator.gameObject.SetActive(false);
        var rotation = knifeRoot.localRotation;
        knifeRoot.localRotation = Quaternion.identity;
        _autoPlay = auto;
        
        placeOrgin.localPosition = new Vector3(placeOrgin.localPosition.x, placeOrgin.localPosition.y, -7.5f);
        knifeOrgin.localPosition = new Vector3(knifeOrgin.localPosition.x, 0.5f, knifeOrgin.localPosition.z);
        placeTweener = placeOrgin.DOLocalMoveZ(-9.8f, 0.14f);
        cameraTweener = cameraPivot.DOMoveY(knifeOrgin.transform.position.y - 0.92f, 0.13f);
        animator.gameObject.SetActive(true);
        float preparationTime = 0f;
        // Adds up frame time, so the hold lasts at least 0.1 s whatever the frame rate.
        while (preparationTime < 0.1f)
        {
            yield return null;
            preparationTime += Time.deltaTime;
        }
        knifeRoot.localRotation = rotation;
        AudioManager.Instance.PlaySfx(AudioData.KnifeSliceReady);
        yield return null;
        // In manual play, holding the mouse restarts the quick tweens while they run, so the knife
        // keeps settling into the cutting pose. Autoplay skips this wait.
        while (placeTweener.IsPlaying() && AutoPlayController.SharpRollAutoPlay == false)
        {
            yield return null;
            if (Input.GetMouseButton(0))
            {
                if (placeTweener != null)
                {
                    placeTweener.Kill();
                    placeTweener = placeOrgin.DOLocalMoveZ(-9.8f, 0.14f);
                    cameraTweener.Kill();
                    cameraTweener = cameraPivot.DOMoveY(knifeOrgin.transform.position.y - 0.92f, 0.13f);
                }
            }
        }
        isPossibleSlice = true;
        isGuillotineSlice = false;
        Vector3 firstCameraTarget = cameraPivot.position;
        PlayerManager.Instance.DOLookOnTarget(cameraPivot.position, .15f); 
        // The look target is replaced by the camera pivot when it is not the object named
        // LookTarget.
        if (PlayerManager.Instance.lookTarget.name != "LookTarget") { PlayerManager.Instance.lookTarget = cameraPivot; }

        // Waits for Update to set isSliced on a mouse release. With autoplay on, the cut happens
        // at once.
        while (isSliced == false && AutoPlayController.SharpRollAutoPlay == false)
        {
            PlayerManager.Instance.DOLookOnTarget(cameraPivot.position);
            yield return null;
        }
        PlayerManager.Instance.lookTarget.localPosition = firstCameraTarget;
        PlayerManager.Instance.playerRoll.GetComponent<RollVelocityController>().enabled = true;
        AudioManager.Instance.PlaySfx(AudioData.CameraCut);
        // These flags are set again once the cut is confirmed; the next cut clears them until its
        // knife is ready.
        isPossibleEff = true;
        isPossibleSlice = true;
        PlayerManager.Instance.lookAtMode = LookAtMode.FollowPlayerLookAsTarget;
        OnSlicied();
        // After duration seconds the next cut begins as a new coroutine with the same offset and
        // mode. isSliced must be cleared first, or that cut would pass its wait at once.
        yield return new WaitForSeconds(duration);
        isSliced = false;
        StartCoroutine(PrepareSlice(_rollsOffset, _autoPlay));
    }

    /// <summary>
    /// Readies the knife over the roll and starts its first cut.
    /// </summary>
    public void Prepare(PlayerRoll playerRoll)
    {
        // A fresh list restarts the cut step at zero.
        slicedRolls = new List<GameObject>();
        isSliced = false;
        isEndSicle = false;
        // Tints the slice particles later.
        _color = playerRoll.Roll.EndRollColor;
        StartCoroutine(PrepareSlice(0f, AutoPlayController.SharpRollAutoPlay));
    }

    /// <summary>
    /// The cut step is the number of pieces cut so far.
    /// </summary>
    private void SetCutStep()
    {
        _cutStep = slicedRolls.Count;
    }

    /// <summary>
    /// Marks the cutting as finished. A guillotine hit on the last cut skips the finish sequence.
    /// </summary>
    private void End()
    {
        MMVibrationManager.Haptic(HapticTypes.LightImpact);

        isEndSicle = true;
        if (!isGuillotineSlice)
        {
            OnLastSushiCut();
        }
    }

    private void OnLastSushiCut()
    {

        if (AutoPlayController.SharpRollAutoPlay == false)
        {
            PlayerManager.Instance.DOLookOnTarget(PlayerManager.Instance.cameraHelper.transform.position);
            PlayerManager.Instance.cameraHelper.State = CameraState.Finish;
        }

        PlayerManager playerManager = PlayerManager.Instance;

        playerManager.cameraHelper.CameraHelperProsition = PlayerManager.Instance.cameraHelper.transform.position;

        // With no pieces cut, or no arrow keys in the level, spawning pauses and the roll ends
        // instead of going on to the arrow stage.
        if (slicedRolls.Count == 0 || GameManager.Instance.CurrentLevelData.ArrowKey.Count == 0)
        {
            playerManager.PauseSpawn();
            playerManager.EndRoll();
            return;
        }

        LevelManager.Instance.InitialazePatterns();
        // The tutorial and arrow-preparation panels open only while the cut tutorial is unseen.
        if (!PlayerData.Instance.tutorials.Value.isShowedCut)
        {
            UIManager.Instance.OpenPanel(PanelTag.Tutorial);
            UIManager.Instance.OpenPanel(PanelTag.PrepareArrow);
        }
    }

    /// <summary>
    /// Cuts the current roll at the knife, keeps one piece, and picks haptics, sounds and the inner
    /// glow by the roll's part type and surface state.
    /// </summary>
    private void OnSlicied()
    {
        PlayerManager playerManager = PlayerManager.Instance;
        Roll roll = PlayerManager.Instance.playerRoll.Roll;
        // Splits the roll at the knife position across its right axis. AddRolls keeps only the
        // first piece, which raises the cut step for the next PrepareSlice.
        AddRolls(roll.SliceRoll(knifeOrgin.position, roll.transform.right).ToList());

        InitiateParticle();

        // Eases timeMod to 0.1 over speedReturnPrepare seconds.
        DOTween.To(
            () => timeMod, 
            x => timeMod = x, 
            0.1f, 
            speedReturnPrepare)
            .SetEase(Ease.InCirc);
        timeToNull = false;

        roll.GetComponent<Collider>().enabled = false;


        // The last-cut sound plays for every roll except an inner part that is not playable.
        if (roll.PartType != RollPartType.Inner || roll.State==SurfaceState.Playable)
        {
            if (PlayerManager.Instance.playerRoll.RollingPhaseData.IsLastCut)
            {
                AudioManager.Instance.PlaySfx(AudioData.SwisherCut);
            }
        }

        if (roll.PartType == RollPartType.Inner)
        {
            MMVibrationManager.Haptic(HapticTypes.MediumImpact); 

            if (roll.State == SurfaceState.Playable)
            {
                AudioManager.Instance.StopSound(AudioData.SliceInner);
                CutEffect effect = PlayerManager.Instance.cutEffect;
                // Kills any glow tween left from an earlier inner cut by its id before a new
                // material is built.
                DOTween.Kill("InnerGlow");
                // Makes a copy of the shared material with alpha 0, so the glow can fade in from
                // invisible. Both the dash effect and the roll then use this copy.
                Material tempMat = new Material(effect.dash.HighlitableMatFX.sharedMaterial);
                tempMat.SetColor(ShaderPropertyID._Color, new Color(tempMat.color.r, tempMat.color.g, tempMat.color.b, 0));
                effect.dash.HighlitableMatFX.sharedMaterial = tempMat;
                playerManager.innerHighlighter.transform.localScale = new Vector3(0.22f, 0.1f, 0.22f);
                if (PlayerManager.Instance.playerRoll.IsInPickUpProcess == false)
                {
                    AudioManager.Instance.PlaySfx(AudioData.InnerIngraidentCut);
                }
                roll.HighlitableMatFX.sharedMaterial = tempMat;
                playerManager.innerHighlighter.transform.PlaceAt(roll.transform);
                // The highlighter sits lower for fatter rolls: FatStateID 2 gives -3 + (-1.45 × 2)
                // = -5.9.
                playerManager.innerHighlighter.transform.DOLocalMoveY(-3 + (-1.45f * roll.FatMeter.FatStateID), 0);

                // In the delayed callback, the highlighter and decorator are unparented, placed,
                // and reparented under the dash effect.
                MyTools.MyCoroutine(1, () =>
                {
                    playerManager.innerHighlighter.transform.parent = null;
                    playerManager.InnerDecorater.transform.parent = null;
                    // Turns the highlighter 11.4% of the way toward zero rotation, not all the
                    // way.
                    playerManager.innerHighlighter.transform.rotation = Quaternion.Slerp(playerManager.innerHighlighter.transform.rotation,
                        Quaternion.Euler(0, 0, 0), 0.114f);
                    playerManager.innerHighlighter.transform.DOLocalMoveY(-0.155f, 0);
                    // Fades the copied colour to full alpha over 2.5 s on both the decorator and
                    // dash materials. The id lets a later inner cut stop it.
                    DOTween.To(() => effect.dash.HighlitableMatFX.sharedMaterial.GetColor(ShaderPropertyID._Color), x =>
                    {
                        // Stops updating once PlayerManager.Instance is gone.
                        if (PlayerManager.Instance == null)
                            return;

                        playerManager.InnerDecorater.Mat.SetColor(ShaderPropertyID._Color, x);
                        effect.dash.HighlitableMatFX.sharedMaterial.SetColor(ShaderPropertyID._Color, x);
                        effect.dash.HighlitableMatFX.sharedMaterial.SetColor(ShaderPropertyID._Color, x);
                    }, new Color(tempMat.color.r, tempMat.color.g, tempMat.color.b, 1), 2.5f).SetId("InnerGlow");
                    playerManager.InnerDecorater.transform.PlaceAt(roll.transform);
                    playerManager.InnerDecorater.transform.localScale = new Vector3(0.55f, 1, 0.55f);
                    playerManager.InnerDecorater.transform.DOLocalMoveY(0.35f, 0);

                    playerManager.InnerDecorater.transform.parent = effect.dash.transform;
                    playerManager.innerHighlighter.transform.parent = effect.dash.transform;


                    // Stretches the highlighter to Y scale 2 over 1.2 s.
                    playerManager.innerHighlighter.transform.DOScaleY(2, 1.2f).SetId("InnerHighlight");
                });
            }
            else
            {
                AudioManager.Instance.PlaySfx(AudioData.SliceInner);
            }
        }
        else
        {
            
            if (roll.State == SurfaceState.Playable)
            {
             

                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                AudioManager.Instance.Play(AudioData.InnerIngraidentWait, this);
            }
            else 
            {
                MMVibrationManager.Haptic(HapticTypes.MediumImpact);
                AudioManager.Instance.PlaySfx(AudioData.SliceInner);
            }
        }
    }


    /// <summary>
    /// Spawns the slice effect at the knife, facing along the knife's up axis, and tints it with
    /// the roll's end colour.
    /// </summary>
    void InitiateParticle()
    {
        if (this._sliceEffect)
        {
            var _sliceParticle = Instantiate(this._sliceEffect, this.knifeOrgin.position, Quaternion.identity);
            _sliceParticle.transform.rotation = Quaternion.LookRotation(this.knifeOrgin.up, this.knifeOrgin.forward);
            var _mainPart = _sliceParticle.main;
            _mainPart.startColor = this._color;
            // Expects at least three child objects, each with a ParticleSystem. Their
            // colour-over-lifetime keys get the colour times 6, so (0.5, 0.2, 0.1) becomes (3,
            // 1.2, 0.6).
            for (int i = 0; i < 3; i++)
            {
                ParticleSystem.ColorOverLifetimeModule colorOverLifetime = _sliceParticle.transform.GetChild(i).GetComponent<ParticleSystem>().colorOverLifetime;
                Gradient _colorOverTime = colorOverLifetime.color.gradient;

                GradientColorKey[] colorKeys = colorOverLifetime.color.gradient.colorKeys;
                for (int j = 0; j < colorKeys.Length; j++)
                {
                    colorKeys[j].color = this._color * 6f;
                }
                // The key array is a copy, so the edited keys are assigned back to the gradient
                // and the gradient back to the module.
                _colorOverTime.colorKeys = colorKeys;
                colorOverLifetime.color = _colorOverTime;
            }
        }
    }


        /// <summary>
        /// Records only the first piece in the list, so each cut adds exactly one to the cut step.
        /// The list needs at least one element.
        /// </summary>
        public void AddRolls(List<GameObject> rolls)
    {
        for (int i = 0; i < 1; i++)
        {
            slicedRolls.Add(rolls[i]);
        }
    }

    public void OnBeginSlice()
    {
    }

    public void OnEndSlice()
    {
        animator.enabled = false;
    }

    public void OnEnd()
    {
    }

    /// <summary>
    /// In manual play only, watches for the mouse release that takes a cut while PrepareSlice
    /// allows it.
    /// </summary>
    private void Update()
    {
        if (isPossibleSlice && !isSliceProcces)
        {

            if (_autoPlay == false)
            {
                // Setting isSliced lets PrepareSlice leave its wait and cut.
                if (Input.GetMouseButtonUp(0) && !isSliced && isPossibleSlice)
                {
                    isSliced = true;

                    // Takes d = |knife x - roll x| and the smaller of d and |d - RollLength|. With
                    // d 2.98 and RollLength 3 this is 0.02, under 0 + 0.036, so a cut that is not
                    // the last plays the zone sound.
                    if (Mathf.Min(Mathf.Abs(knifeOrgin.position.x - PlayerManager.Instance.playerRoll.Roll.transform.position.x), Mathf.Abs(Mathf.Abs(knifeOrgin.position.x - PlayerManager.Instance.playerRoll.Roll.transform.position.x) - PlayerManager.Instance.playerRoll.RollingPhaseData.RollLength)) < _rollsOffset + 0.036f && !PlayerManager.Instance.playerRoll.RollingPhaseData.IsLastCut)
                    {
                        AudioManager.Instance.PlaySfx(AudioData.SliceInGuillotineZone);
                    }
                    KnifeServingCutSfx();
                    // On the last cut, if it is not also the first, a tighter 0.03 tolerance
                    // applies. The stick after the current cut step decides the outcome, so the
                    // path needs an element at _cutStep + 1.
                    if (Mathf.Min(Mathf.Abs(knifeOrgin.position.x - PlayerManager.Instance.playerRoll.Roll.transform.position.x), Mathf.Abs(Mathf.Abs(knifeOrgin.position.x - PlayerManager.Instance.playerRoll.Roll.transform.position.x) - PlayerManager.Instance.playerRoll.RollingPhaseData.RollLength)) < _rollsOffset + 0.03f && PlayerManager.Instance.playerRoll.RollingPhaseData.IsLastCut && !PlayerManager.Instance.playerRoll.RollingPhaseData.IsFirstCut)
                    {
                        
                            
                        if (PlayerManager.Instance.playerRoll.RollingPhaseData.KnifeCutPath.Sticks[_cutStep+1].IsInnerIngradient)
                        {
                            AudioManager.Instance.PlaySfx(AudioData.SliceInGuillotineZone);
                        }
                        else
                        {
                            AudioManager.Instance.PlaySfx(AudioData.SlicedOnInner);
                            // A hit on a stick that is not an inner ingredient marks a guillotine
                            // slice and spawns the jump-up. The guillotine flag makes End skip the
                            // finish sequence.
                            isGuillotineSlice = true;
                            PlayerManager.Instance.SpawnJumpup();
                        }
                         
                        
                    }
                }
            }
        }
    }
}
