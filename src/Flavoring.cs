/*
 * Runs the sprinkling step, where the player holds the pointer on a roll's spice place to start
 * its spawner and drag its spice. Each frame, Update reads whether mouse button 0 is held.
 * InputCheck raycasts once per press through SpiceRaycasting, then moves the picked or current
 * spice toward the pointer, or back to its resting place. Releasing the button stops spawners and
 * sounds, clears the rollSlice flags and eases Timer.Instance.TimeMulti back to 1. While the
 * button is up, Shake starts FinishCoroutine every frame, and CheckForLevelComplete sets
 * isCompleted once every spice sits at its localSpicesPlace. AddRolls must run before
 * PrepareFlavoring and SetDefaultFlavorings, because both read slicedRolls.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class Flavoring : MonoBehaviour
{
    /// <summary>
    /// Set by AddRolls. SetDefaultFlavorings reads it in step with defaultFlavorings, and
    /// MoveHittedSpice uses one of its entries to measure pointer depth.
    /// </summary>
    [HideInInspector] public List<GameObject> slicedRolls;

    /// <summary>
    /// Mirrors whether mouse button 0 is held; Update refreshes it each frame before InputCheck and
    /// Shake run.
    /// </summary>
    public bool IsShaking { get; private set; }

    public bool IsCompleted => isCompleted;

    /// <summary>
    /// Each entry must carry a SlicedSpicesPlace, because every method here calls
    /// GetComponent&lt;SlicedSpicesPlace&gt;() on the entries without a null check.
    /// </summary>
    [SerializeField] private List<GameObject> defaultFlavorings;
    [SerializeField] private float durationShaking;
    
    public List<Transform> commonSpicesPlace;
    /// <summary>
    /// If this transform has a child, OnEnable takes its first child as the reward spice. The
    /// reward only counts toward completion while this place sits below local y 0.
    /// </summary>
    [SerializeField] private Transform rewardSpicePlace;

    [SerializeField] private GameObject starsVFX;
    /// <summary>
    /// Before each spawn, MoveHittedSpice and MoveSpice write the spice colour into this prefab's
    /// sharedMaterial. Unity shares that material among every renderer using it, so instances
    /// already spawned change colour too.
    /// </summary>
    [SerializeField] private ParticleSystem _sprinklesParticlePrefab;

    private GameObject starsEffect;

    private RewardSpice rewardSpice;
    private GameObject rewardSpiceGO;
    
    private bool isCompleted;
    /// <summary>
    /// This field is private and never assigned, so it stays 0 and MoveHittedSpice measures depth
    /// to slicedRolls[0].
    /// </summary>
    private int slicedRollId;
    /// <summary>
    /// Holds the last raycast against the Roll layer. Code resets it to a default RaycastHit, whose
    /// collider is null, to mean that no place is picked.
    /// </summary>
    private RaycastHit hit;
    /// <summary>
    /// The spice being dragged when the press is not on a pickable place. SetCurrentSpice picks it
    /// from the places whose rollSlice is set.
    /// </summary>
    private GameObject currentSpice;

    /// <summary>
    /// Set to true at the end of SpiceRaycasting and cleared on release, so the raycast runs only
    /// on the first held frame of each press.
    /// </summary>
    private bool isSprinkling;
    /// <summary>
    /// Counts held frames and resets on release. It is 0 on the first frame, so MoveHittedSpice
    /// first runs on the seventh held frame, when the count reaches 6.
    /// </summary>
    private int sprinklesCount;
    /// <summary>
    /// The tween that drives Timer.Instance.TimeMulti. Code kills it before starting a new one, so
    /// two tweens never fight over the multiplier.
    /// </summary>
    private Tweener tweener;

    private bool watchReward;
    private int spiceLayer;

    [SerializeField] private AnimationCurve _shakeCurve;
    
    private void OnEnable()
    {
        // The first child of rewardSpicePlace is cached as the reward spice, and its RewardSpice
        // component is searched in its children. If there is no child, both stay null and the
        // reward branches are skipped.
        if (rewardSpicePlace.childCount > 0)
        {
            rewardSpiceGO = rewardSpicePlace.GetChild(0).gameObject;
            rewardSpice = rewardSpiceGO.GetComponentInChildren<RewardSpice>();
        }

        foreach (var item in commonSpicesPlace)
        {
            // Each common spice place swings to -45 degrees on z and back, forever, one second per
            // leg. OnDisable does not kill these tweens.
            item.DOLocalRotate(new Vector3(0, 0, -45), 1f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.InOutSine);
        }
    }

    private void OnDisable()
    {
        // The reward is hidden, the stars effect destroyed and the TimeMulti tween killed, so
        // nothing from this round lingers after disable.
        if (rewardSpiceGO != null)
            rewardSpiceGO.SetActive(false);

        if (starsEffect != null)
            Destroy(starsEffect);

        if (tweener != null)
            tweener.Kill();
    }

    public IEnumerator PrepareFlavoring() 
    {
        // Returns nothing until the game state becomes START_GAME. It must be started as a
        // coroutine, as SprinklingPhase does.
        yield return new WaitUntil(() => Administrator.Instance.CurrentGameState == GameState.START_GAME);
        if (slicedRolls != null)
        {
            int spacerRollId;

            // The spacer index is the middle of the list, rounded down for odd counts and taken
            // one below the middle for even counts. For example, 5 rolls give 2 and 4 rolls give
            // 1.
            if (slicedRolls.Count % 2 == 0)
                spacerRollId = (slicedRolls.Count / 2) - 1;
            else
                spacerRollId = slicedRolls.Count / 2;

            foreach (var roll in slicedRolls)
            {
                int i;

                // A roll with positive local x takes place 0 and lowers the spacer by one. Any
                // other roll takes the current spacer index. Trace with 3 rolls: the spacer is 1,
                // so a roll at x=-1 gets place 1, a roll at x=+1 gets place 0 and drops the spacer
                // to 0, and a later roll at x=0 then gets place 0.
                if (roll.transform.localPosition.x > 0)
                {
                    i = 0;
                    spacerRollId--;
                }
                else
                    i = spacerRollId;

                // Each Roll receives the particle position of its chosen place, so
                // defaultFlavorings must have more entries than the largest index reached.
                Transform sliceSpicesPlace = defaultFlavorings[i].GetComponent<SlicedSpicesPlace>().slicedSpiceParticlePos;
                roll.GetComponent<Roll>().slicedSpicesParticlePos = sliceSpicesPlace;
            }
        }
    }

    public void AddRolls(List<GameObject> rolls)
    {
        slicedRolls = rolls;
    }

    public void SetFlavorings(List<GameObject> commonSpices, GameObject specialSpice)
    {
        // Every place other than specialSpice (compared by reference) gets a random common spice.
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1; an
        // empty list gives index 0 and throws.
        for (int i = 0; i < defaultFlavorings.Count; i++)
        {
            if (defaultFlavorings[i] != specialSpice)
            {
                defaultFlavorings[i].GetComponent<SlicedSpicesPlace>().sliceSpice =
                    commonSpices[UnityEngine.Random.Range(0, commonSpices.Count)];
            }
        }
    }

    public void SetDefaultFlavorings()
    {
        foreach (var spice in defaultFlavorings)
        {
            // IndexOf returns the first match, so a place listed twice would load its prefab with
            // the first roll's name both times.
            int index = defaultFlavorings.IndexOf(spice);
            // The prefab is loaded by the name "<place name> <roll name>" from Spices/Prefabs.
            // slicedRolls must have at least as many entries as defaultFlavorings.
            spice.GetComponent<SlicedSpicesPlace>().sliceSpice = Administrator.Instance.GetPrefabFromResources("Spices/Prefabs", $"{spice.name} {slicedRolls[index].name}");
        }
    }

    /// <summary>
    /// The finger shakes the spice while it is down; once let go, the spices are checked.
    /// </summary>
    private void Update()
    {
        // The order matters: IsShaking is set first, so Shake in the same frame sees this frame's
        // input.
        IsShaking = Input.GetMouseButton(0);
        InputCheck(IsShaking);
        Shake();
    }

    private void InputCheck(bool isShaking)
    {
        if (Input.GetMouseButton(0))
        {
            // The raycast and the haptic pulse run only on the first held frame, because
            // SpiceRaycasting sets isSprinkling until release.
            if (!isSprinkling)
            {
                SpiceRaycasting();

                if (!Administrator.Instance.Settings.IsVibrationDisabled)
                    MMVibrationManager.TransientHaptic(0.8f, 0.5f, false, this);
            }

            // In early held frames, or when nothing was hit, only currentSpice follows the
            // pointer. Once six frames have passed with a hit, the hit place's spice moves and
            // sprinkles instead.
            if (hit.collider != null && sprinklesCount >= 6)
            {
                MoveHittedSpice();
            }
            else
            {
                if (currentSpice != null)
                {
                    MoveCurrentSpice();
                }
            }

            sprinklesCount++;
        }
        else
        {
            // On release the counters reset, so the next press raycasts again and restarts the
            // six-frame count.
            isSprinkling = false;
            sprinklesCount = 0;
            SoundManager.Instance.StopSound(GlobalConsts.LEVEL_PASS_SPRINKLING_SOUND_NAME);
            SoundManager.Instance.StopSound(GlobalConsts.LEVEL_PASS_SPRINKLING_2_SOUND_NAME);

            // The hit collider must have a SlicedSpicesPlace whose spice has a SlicedSpice; its
            // spawner stops here.
            if (hit.collider != null)
                hit.collider.GetComponent<SlicedSpicesPlace>().sliceSpice.GetComponent<SlicedSpice>().OffSpawner();

            if (currentSpice != null)
            {
                currentSpice.GetComponent<SlicedSpice>().OffSpawner();
            }

            // When a non-reward current spice is released, it is unmarked and forgotten. The
            // method then returns early, so the hit place's rollSlice is left as it was and the
            // second TimeMulti reset below is skipped.
            if (currentSpice && currentSpice != rewardSpiceGO)
            {
                currentSpice.GetComponent<SlicedSpice>().currentSlP.rollSlice = false;
                currentSpice = null;

                if (!isCompleted)
                {
                    // A tracked speed-up tween is killed, and the time multiplier eases back to 1.
                    if (tweener != null)
                        tweener.Kill();
                    tweener = null;
                    // Eases TimeMulti back to 1 over 0.1 seconds. This tween is not stored in
                    // tweener.
                    DOTween.To(() => Timer.Instance.TimeMulti, x => Timer.Instance.TimeMulti = x, 1, 0.1f);
                }

                return;
            }

            // The reward place keeps rollSlice on release; only ordinary places are cleared here.
            if (hit.collider && hit.collider.gameObject != rewardSpiceGO)
            {
                hit.collider.GetComponent<SlicedSpicesPlace>().rollSlice = false;
            }

            if (!isCompleted)
            {
                if (tweener != null)
                    tweener.Kill();
                tweener = null;
                DOTween.To(() => Timer.Instance.TimeMulti, x => Timer.Instance.TimeMulti = x, 1, 0.1f);
            }
        }
    }

    /// <summary>
    /// Casts from the camera through the pointer, up to 4000 units, against the Roll layer only.
    /// </summary>
    private void SpiceRaycasting()
    {
        if (!Administrator.Instance.Settings.IsVibrationDisabled)
            MMVibrationManager.TransientHaptic(0.8f, 0.5f, false, this);
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 4000f, LayerMask.GetMask("Roll")))
        {
            SlicedSpicesPlace sSP = hit.collider.GetComponent<SlicedSpicesPlace>();

            // A paused place is ignored by clearing hit, so later code sees no hit.
            if (sSP.IsPaused)
            {
                hit = new RaycastHit();
            }
            else
            {
                // After completion, a hidden and idle spice can still be shown and sprinkled, but
                // the time speed-up below is skipped.
                if (!sSP.sliceSpice.activeSelf && !sSP.rollSlice &&
                    isCompleted)
                {
                    sSP.sliceSpice.SetActive(true);
                    sSP.rollSlice = true;
                    sSP.sliceSpice.GetComponent<SlicedSpice>().OnSpawner();
                    SoundManager.Instance.PlaySoundFromPool(GlobalConsts.LEVEL_PASS_SPRINKLING_SOUND_NAME);
                }
                else if (!sSP.sliceSpice.activeSelf && !isCompleted && !starsVFX.activeSelf)
                {
                    if (!Administrator.Instance.Settings.IsVibrationDisabled)
                        MMVibrationManager.TransientHaptic(0.8f, 0.5f, false, this);
                    sSP.sliceSpice.SetActive(true);
                    sSP.rollSlice = true;
                    sSP.sliceSpice.GetComponent<SlicedSpice>().OnSpawner();

                    if (sSP.gameObject == rewardSpiceGO && rewardSpice != null && rewardSpice.isActiveAndEnabled)
                    {
                        rewardSpice.ResetShake();
                        SoundManager.Instance.PlaySoundFromPool(GlobalConsts.CLICK_PARTICLE_SOUND_NAME);
                        if (tweener != null)
                        {
                            tweener.Kill();
                            tweener = null;
                        }

                        tweener = DOTween.To(() => Timer.Instance.TimeMulti, x => Timer.Instance.TimeMulti = x, 10f, 1f);
                    }
                    else
                    {
                        SoundManager.Instance.PlaySoundFromPool(GlobalConsts.LEVEL_PASS_SPRINKLING_SOUND_NAME);
                        if (tweener != null)
                        {
                            tweener.Kill();
                            tweener = null;
                        }

                        tweener = DOTween.To(() => Timer.Instance.TimeMulti, x => Timer.Instance.TimeMulti = x, 10f, 1f);
                    }
                }
                else
                {
                    // A visible spice that is already rolling is left alone by clearing hit.
                    // Otherwise its place is marked as rolling and its spawner restarts without
                    // showing it again.
                    if (sSP.rollSlice)
                    {
                        hit = new RaycastHit();
                    }
                    else
                    {
                        sSP.rollSlice = true;
                        sSP.sliceSpice.GetComponent<SlicedSpice>().OnSpawner();
                    }
                }
            }
        }
        else
        {
            // On a miss, a rolling place can still be dragged through currentSpice, unless an
            // ordinary spice is already held.
            if (currentSpice == null || currentSpice == rewardSpiceGO)
                SetCurrentSpice();
        }

        // During PAUSE_GAME the tag lookup is skipped, so a new finger object is created on each
        // press. At other times the existing tagged object is reused, and one is created only if
        // none exists.
        GameObject finger = Administrator.Instance.CurrentGameState == GameState.PAUSE_GAME ? null : GameObject.FindGameObjectWithTag(GlobalConsts.FINGER_TAG);

        if (finger == null)
        {
            finger = new GameObject {
                name = GlobalConsts.FINGER_TAG,
                tag = GlobalConsts.FINGER_TAG
            };
        }

        // The finger is placed at the pointer, 200 units in front of the camera.
        finger.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 200f));

        isSprinkling = true;
    }

    private void MoveHittedSpice()
    {
        SlicedSpicesPlace slSP = hit.collider.GetComponent<SlicedSpicesPlace>();
        // The pointer is projected at the depth of the roll, then flattened to y 0. The direction
        // runs from the place's rollPos toward that point, in the plane.
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition +
           Vector3.forward * Vector3.Distance(Camera.main.transform.position, slicedRolls[slicedRollId].transform.position));
        newPosition.y = 0;
        Vector3 direction = (newPosition - slSP.rollPos.position).normalized;

        if (!Administrator.Instance.Settings.IsVibrationDisabled)
            MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

        _sprinklesParticlePrefab.GetComponent<ParticleSystemRenderer>().sharedMaterial.SetColor("_BaseColor", slSP.sliceSpice.GetComponent<SlicedSpice>().chosenColor);
        Instantiate(_sprinklesParticlePrefab, slSP.sliceSpice.transform.position, Quaternion.identity);

        // Casts from rollPos along the drag direction against RollSlice. Whether it hits, and how
        // far the spice is from the hit point, picks one of three moves.
        if (Physics.Raycast(slSP.rollPos.position, direction, out RaycastHit hit2, 4000f, LayerMask.GetMask("RollSlice")))
        {
            slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);

            // Within (0, 2.6) units of the slice surface, the spice lerps onto the hit point by
            // 9*deltaTime per frame; at 60 fps that factor is 0.15, which closes 15% of the gap.
            // The hit place's SpicesOnPlace also grows by one every such frame.
            if (Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) > 0f &&
                Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) < 2.6f)
            {
                if (!Administrator.Instance.Settings.IsVibrationDisabled)
                    MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);
                slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    hit2.point, 9f * Time.deltaTime);

                if (hit2.collider.GetComponent<SlicedSpicesPlace>() != null)
                    hit2.collider.GetComponent<SlicedSpicesPlace>().SpicesOnPlace += 1;
            }
            else
            {
                // Farther away, a spice above local y 0 follows the pointer. One at or below 0 is
                // pulled back to localSpicesPlace at the faster 22*deltaTime rate, and
                // currentSpice moves as well.
                if (slSP.sliceSpice.transform.localPosition.y > 0)
                {
                    if (!isCompleted && !starsVFX.activeSelf)
                        if (!Administrator.Instance.Settings.IsVibrationDisabled)
                            MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

                    slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                        newPosition, 9f * Time.deltaTime);
                }
                else
                {
                    if (!isCompleted && !starsVFX.activeSelf)
                        if (!Administrator.Instance.Settings.IsVibrationDisabled)
                            MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

                    if (currentSpice != null)
                    {
                        MoveCurrentSpice();
                    }

                    slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                        slSP.localSpicesPlace.transform.position, 22f * Time.deltaTime);
                }
            }
        }
        else
        {
            slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);
            slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    newPosition, 9f * Time.deltaTime);
        }

        // Clearing currentSpice first lets SetCurrentSpice pick it again from the rolling places
        // on every frame of the drag.
        currentSpice = null;
        SetCurrentSpice();
    }

    private void MoveSpice()
    {
        SlicedSpicesPlace slSP = hit.collider.GetComponent<SlicedSpicesPlace>();
        // Unlike MoveHittedSpice, depth is measured to the spice itself. Being within 2.6 units,
        // or below local y 0, sends the spice home rather than onto the slice.
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition +
            Vector3.forward * Vector3.Distance(Camera.main.transform.position, slSP.sliceSpice.transform.position));
        newPosition.y = 0;
        Vector3 direction = (newPosition - slSP.rollPos.position).normalized;

        if (!Administrator.Instance.Settings.IsVibrationDisabled)
            MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

        _sprinklesParticlePrefab.GetComponent<ParticleSystemRenderer>().sharedMaterial.SetColor("_BaseColor", slSP.sliceSpice.GetComponent<SlicedSpice>().chosenColor);
        Instantiate(_sprinklesParticlePrefab, slSP.sliceSpice.transform.position, Quaternion.identity);

        if (Physics.Raycast(slSP.rollPos.position, direction, out RaycastHit hit2, 4000f, LayerMask.GetMask("RollSlice")))
        {
            slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);

            if ((Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) > 0f &&
                 Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) < 2.6f) ||
                slSP.sliceSpice.transform.localPosition.y < 0)
            {
                SetCurrentSpice();

                if (currentSpice != null)
                {
                    MoveCurrentSpice();
                }

                slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    slSP.localSpicesPlace.transform.position, 22f * Time.deltaTime);
            }
            else
            {
                if (!isCompleted && !starsVFX.activeSelf)
                    if (!Administrator.Instance.Settings.IsVibrationDisabled)
                        MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);
                slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    newPosition, 9f * Time.deltaTime);
            }
        }
        else
        {
            slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);
            slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    newPosition, 9f * Time.deltaTime);
        }
    }

    private void MoveCurrentSpice()
    {
        // Returns at once if there is no current spice or it lacks SlicedSpice. The reward spice
        // is excluded below, so only ordinary spices move here.
        if (currentSpice == null || currentSpice.GetComponent<SlicedSpice>() == null)
            return;

        SlicedSpicesPlace slSP = currentSpice.GetComponent<SlicedSpice>().currentSlP;

        if (currentSpice != rewardSpiceGO && currentSpice != null)
        {
            // Depth is taken from the spice's place, not the spice. The three-way move matches
            // MoveHittedSpice, but spawns no particles and does not count SpicesOnPlace.
            Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition +
           Vector3.forward * Vector3.Distance(Camera.main.transform.position, slSP.transform.position));
            newPosition.y = 0;
            Vector3 direction = (newPosition - slSP.rollPos.position).normalized;

            if (!Administrator.Instance.Settings.IsVibrationDisabled)
                MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

            if (Physics.Raycast(slSP.rollPos.position, direction, out RaycastHit hit2, 4000f, LayerMask.GetMask("RollSlice")))
            {
                slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);

                if (Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) > 0f &&
                    Vector3.Distance(slSP.sliceSpice.transform.position, hit2.point) < 2.6f)
                {
                    slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                        hit2.point, 9f * Time.deltaTime);
                }
                else
                {
                    if (slSP.sliceSpice.transform.localPosition.y > 0)
                    {
                        if (!isCompleted && !starsVFX.activeSelf)
                            if (!Administrator.Instance.Settings.IsVibrationDisabled)
                                MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);
                        slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                            newPosition, 9f * Time.deltaTime);
                    }
                    else
                    {
                        if (!isCompleted && !starsVFX.activeSelf)
                            if (!Administrator.Instance.Settings.IsVibrationDisabled)
                                MMVibrationManager.Haptic(HapticTypes.LightImpact, false, this);

                        slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                            slSP.localSpicesPlace.transform.position, 22f * Time.deltaTime);
                    }
                }
            }
            else
            {
                slSP.sliceSpice.transform.rotation = Quaternion.LookRotation(direction);
                slSP.sliceSpice.transform.position = Vector3.Lerp(slSP.sliceSpice.transform.position,
                    newPosition, 9f * Time.deltaTime);
            }
        }
    }

    private void SetCurrentSpice()
    {
        // Only runs when nothing is held or the reward is held. The loop keeps overwriting, so the
        // last rolling place in defaultFlavorings wins, and an active, rolling reward place
        // overrides them all.
        if (currentSpice == null || currentSpice == rewardSpiceGO)
        {
            foreach (var defFlav in defaultFlavorings)
            {
                if (defFlav.GetComponent<SlicedSpicesPlace>().rollSlice)
                {
                    currentSpice = defFlav.GetComponent<SlicedSpicesPlace>().sliceSpice;
                }
            }

            if (rewardSpice != null)
            {
                if (rewardSpice.isActiveAndEnabled && rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>() != null && rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>().rollSlice)
                {
                    currentSpice = rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>().sliceSpice;
                }
            }
        }
    }

    private void Shake()
    {
        // While the button is up, a new FinishCoroutine starts every frame. While it is held,
        // StopAllCoroutines ends every coroutine started on this component.
        if (!IsShaking)
        {
            StartCoroutine(FinishCoroutine());
        }
        else
        {
            StopAllCoroutines();
        }
    }

    private void UpFlavoring()
    {
        if (rewardSpice != null)
        {
            rewardSpice.transform.DOKill();
        }
    }

    private void CheckForLevelComplete()
    {
        // Starts as true; any spice whose position differs from its localSpicesPlace clears it.
        // Unity's Vector3 == treats very close vectors as equal, so a lerp that nearly arrives
        // counts as arrived.
        bool isSprinkled = true;

        foreach (var slp in defaultFlavorings)
        {
            if (slp.GetComponent<SlicedSpicesPlace>().sliceSpice.transform.position != slp.GetComponent<SlicedSpicesPlace>().localSpicesPlace.transform.position)
                isSprinkled = false;
        }

        if (rewardSpicePlace.childCount > 0)
        {
            // The reward's spice only has to be home while its place sits below local y 0.
            if (rewardSpicePlace.localPosition.y < 0 && rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>() != null)
            {
                if (rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>().sliceSpice.transform.position != rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>().localSpicesPlace.transform.position)
                    isSprinkled = false;
            }
        }

        // Completion fires once, because it requires isCompleted to be false and then sets it. The
        // speed-up tween is killed but TimeMulti is not eased back here.
        if (isSprinkled && !isCompleted)
        {
            isCompleted = true;
            SoundManager.Instance.PlaySoundFromPool(GlobalConsts.LEVEL_PASS_SUCCESS_2_SOUND_NAME);
            if (tweener != null)
            {
                tweener.Kill();
                tweener = null;
            }

            if (!starsVFX.activeSelf)
                starsEffect = PoolObject.Instantiate(starsVFX, GameObject.FindGameObjectWithTag("efSpawn").transform, false);

            if (!Administrator.Instance.Settings.IsVibrationDisabled)
                MMVibrationManager.TransientHaptic(0.8f, 0.5f, false, this);
        }
    }

    private IEnumerator FinishCoroutine()
    {
        // The check runs at once when the coroutine starts. The wait then holds until isCompleted
        // is false again, which only ResetSystem does.
        CheckForLevelComplete();
        yield return new WaitUntil(() => isCompleted == false);
    }

    private void ResetSystem()
    {
        foreach (var defFlav in defaultFlavorings)
        {
            // Each place's spice goes back to its pool if it implements IPoolPrefab. The reward
            // spice follows the same rule if its place has a SlicedSpicesPlace.
            IPoolPrefab poolObj = defFlav.GetComponent<SlicedSpicesPlace>().sliceSpice.GetComponent<IPoolPrefab>();

            if (poolObj != null)
                poolObj.ReturnToPool();
        }

        if (rewardSpicePlace.childCount > 0)
        {
            if (rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>() != null)
            {
                IPoolPrefab poolObj = rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>().sliceSpice.GetComponent<IPoolPrefab>();

                if (poolObj != null)
                    poolObj.ReturnToPool();
            }

            // A held reward reference is dropped so that SetCurrentSpice can pick again.
            if (currentSpice == rewardSpiceGO)
                currentSpice = null;
        }

        isCompleted = false;
        IsShaking = false;
    }

    private void FinishAnimation()
    {
        if (rewardSpicePlace.childCount > 0)
        {
            if (rewardSpicePlace.GetChild(0).GetComponent<SlicedSpicesPlace>() != null)
            {
                // Before completion, a reward place with a SlicedSpicesPlace restarts the reward's
                // pull to the pointer and plays a click.
                if (!isCompleted)
                {
                    rewardSpice.ResetShake();
                    SoundManager.Instance.PlaySoundFromPool(GlobalConsts.CLICK_PARTICLE_SOUND_NAME);
                }
            }
        }
    }
}
