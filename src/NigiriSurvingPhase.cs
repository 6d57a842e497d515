/*
 * Plays the serving sequence. Prepare hides the camera, collects and prepares every NigiriPlate
 * under the plate root, and may override the first plate's trigger box. Launch then runs one
 * coroutine that shows the camera, slides the plates in, readies their tubes, starts the sauce
 * object on one trigger point per plate, and grows a finished piece on each plate before raising
 * OnComplete. The piece for plate i is picked by fishShapeData.nigiriParts[i], so fishShapeData
 * must be set before Launch, and that list and the prefab arrays need an entry for each plate.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class NigiriSurvingPhase : MonoBehaviour
{
    public event System.Action OnComplete;

    [SerializeField] private Camera eyeAnchor;

    [SerializeField] GameObject plate;

    //defaullt plate objbect for surving phase!
    [SerializeField] GameObject _defaultPlateBody;
    
    [SerializeField] Transform orign;
    [SerializeField] GameObject prefabBox;
    public ExtruderShapeData fishShapeData;

    [Header("Nigiri Parts")]
    [SerializeField] GameObject[] _nigirisSmallestPrefab;

    [SerializeField] GameObject[] _nigirisSmallPrefab;
    
    [SerializeField] GameObject[] _nigirisMediumPrefab;

    [SerializeField] GameObject[] _nigirisBigPrefab;
    
    [SerializeField] GameObject[] _nigirisBiggestPrefab;
    
    [SerializeField] GameObject[] _nigirisEmptyPrefab;
    
    [SerializeField] GameObject _nigirisMainObject;
    
    [SerializeField] AnimationCurve _nigiriCurve;

    [SerializeField] Transform[] _defaultSoucePositions;

    /// <summary>
    /// Both lists depend on Prepare; plates is filled there and Launch reads it, so Prepare must
    /// run first.
    /// </summary>
    List<ExtrudedTube> fishes;
    List<NigiriPlate> plates;
    
    SouceSurving _souceSurving;

    bool isLaunched;

    public void Prepare()
    {
        eyeAnchor.gameObject.SetActive(false);

        // Plate order follows the child order in the hierarchy; index i later selects the shape
        // part, prefab and effect for that plate.
        plates = plate.GetComponentsInChildren<NigiriPlate>().ToList();

        foreach (NigiriPlate nigiriPlate in plates)
            nigiriPlate.Prepare();

        //if nigiri level is special level! add to trigger bounds!

        if (GameSessionCache.CurrentLevelData.app_route.Replace("/","").Equals("Nigiri1"))
        {
           plates[0].triggerBounds =
                new Bounds(new Vector3(-0.19f,0.69f,-5.06f),new Vector3(0.17f,0.17f,0.17f));
        }
        
    }

    public void Launch()
    {
        StartCoroutine(DoLaunch());
    }

    IEnumerator DoLaunch()
    {
        isLaunched = true;

        yield return new WaitForEndOfFrame();

        eyeAnchor.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.6f);

        for (var i = 0; i < plates.Count; i++)
        {
            // to is the plate's world position. The plate starts offset from it by -0.8 in x, +0.8
            // in y and +0.1 in z (written to localPosition) and tweens back over 0.25 s after a
            // 0.25 s delay.
            Vector3 to = plates[i].transform.position;
            plates[i].transform.localPosition =
                new Vector3(to.x - 0.8f, to.y + 0.8f, to.z + 0.1f);

            var tween = plates[i].transform.DOMove(to, 0.25f);
            tween.SetDelay(0.25f);

            // Plates start 0.16 s apart, so their half-second slides overlap.
            yield return new WaitForSeconds(0.16f);
        }

        var tubes = plate.GetComponentsInChildren<ExtrudedTube>();
        
        foreach (var fish in tubes)
        {
            fish.SetupRender();
            fish.KnifeSoundStart();

            if (fish.CompareTag("Base"))
            {
                // Tubes tagged Base switch to the plate-hit material; others are not changed here.
                fish.PlateHitMineMaterial();
            }
        }

        //souce cooking!
        _souceSurving = Instantiate(prefabBox, orign.position, Quaternion.identity).GetComponent<SouceSurving>();

        // One trigger point per plate is passed, in plate order.
        _souceSurving.Prepare(SouceSurvingTranforms());
        _souceSurving.Launch();
        
        //set nigiris children...
        for (var i = 0; i < plates.Count; i++)
        {
            var plt = plates[i];

            // Every branch repeats one pattern with a different prefab array and effect names. It
            // spawns prefab i at the plate, grows it from zero to 0.95 of the plate's scale over
            // 0.9 s after a 0.9 s delay, and slides it to the world origin over 0.9 s after a 0.8
            // s delay.
            if (fishShapeData.nigiriParts[i] == NigiriFinalPart.SMALLEST)
            {
                var _createdPrefab = Instantiate(_nigirisSmallestPrefab[i],plt.transform.position,
                    plt.transform.rotation);

                // Scale is zeroed at once so the piece stays hidden during the scale tween's
                // delay.
                _createdPrefab.transform.localScale = Vector3.zero;
                
                // onStart is set on the returned scale tween. The switch picks an effect only for
                // plates 0 to 2; later plates get null and no effect. The lambda reads the piece's
                // position when scaling starts, 0.1 s after its move began, so the effect appears
                // wherever the piece is at that moment.
                _createdPrefab.transform.DOScale(
                        plt.transform.localScale * 0.95f, 0.9f)
                    .SetDelay(0.9f).SetRecyclable(true)
                    .From(Vector3.zero)
                    .onStart = i switch
                {
                    0 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALLEST_FX_1,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),

                    1 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALLEST_FX_2,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    2 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALLEST_FX_3,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    _ => null
                };
               
                // The move below targets world position zero whatever the parent is.
                _createdPrefab.transform.parent = _nigirisMainObject.transform;
                
                _createdPrefab.transform.DOMove(Vector3.zero, 0.9f)
                    .SetDelay(0.80f)
                    .SetRecyclable(true);   
            }
            
            else if (fishShapeData.nigiriParts[i] == NigiriFinalPart.SMALL)
            {
                var _createdPrefab=Instantiate(_nigirisSmallPrefab[i],plt.transform.position,
                    plt.transform.rotation);
                
                
                _createdPrefab.transform.localScale = Vector3.zero;
                
                _createdPrefab.transform.DOScale(
                        plt.transform.localScale * 0.95f, 0.9f)
                    .SetDelay(0.9f).SetRecyclable(true)
                    .From(Vector3.zero)
                    .onStart = i switch
                {
                    0 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALL_FX_1,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),

                    1 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALL_FX_2,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    2 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_SMALL_FX_3,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    _ => null
                };
               
                
                _createdPrefab.transform.parent = _nigirisMainObject.transform;
                
                _createdPrefab.transform.DOMove(Vector3.zero, 0.9f)
                    .SetDelay(0.80f)
                    .SetRecyclable(true);
            }
            
            
            else if (fishShapeData.nigiriParts[i] == NigiriFinalPart.MEDIUM)
            {
                var _createdPrefab=Instantiate(_nigirisMediumPrefab[i],plt.transform.position,
                    plt.transform.rotation);
                
                _createdPrefab.transform.localScale = Vector3.zero;
                _createdPrefab.transform.DOScale(
                        plt.transform.localScale * 0.95f, 0.9f)
                    .SetDelay(0.9f).SetRecyclable(true)
                    .From(Vector3.zero)
                    .onStart = i switch
                {
                    0 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_MEDIUM_FX_1,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),

                    1 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_MEDIUM_FX_2,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    2 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_MEDIUM_FX_3,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    _ => null
                };
               
                
                _createdPrefab.transform.parent = _nigirisMainObject.transform;
                
                _createdPrefab.transform.DOMove(Vector3.zero, 0.9f)
                    .SetDelay(0.80f)
                    .SetRecyclable(true);
            }
            
            else if (fishShapeData.nigiriParts[i] == NigiriFinalPart.BIG)
            {
                var _createdPrefab=Instantiate(_nigirisBigPrefab[i],plt.transform.position,
                    plt.transform.rotation);
                
                _createdPrefab.transform.localScale = Vector3.zero;
                _createdPrefab.transform.DOScale(
                        plt.transform.localScale * 0.95f, 0.9f)
                    .SetDelay(0.9f).SetRecyclable(true)
                    .From(Vector3.zero)
                    .onStart = i switch
                {
                    0 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIG_FX_1,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    1 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIG_FX_2,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    2 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIG_FX_3,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    _ => null
                };
               
                _createdPrefab.transform.parent = _nigirisMainObject.transform;
                
                _createdPrefab.transform.DOMove(Vector3.zero, 0.9f)
                    .SetDelay(0.80f)
                    .SetRecyclable(true);
            }
            else if (fishShapeData.nigiriParts[i] == NigiriFinalPart.BIGGEST)
            {
                // BIGGEST is the last part checked. Any other value spawns nothing for that plate,
                // but the loop still waits 0.9 s.
                var _createdPrefab=Instantiate(_nigirisBiggestPrefab[i],plt.transform.position,
                    plt.transform.rotation);
                
                _createdPrefab.transform.localScale = Vector3.zero;
                _createdPrefab.transform.DOScale(
                        plt.transform.localScale * 0.95f, 0.9f)
                    .SetDelay(0.9f).SetRecyclable(true)
                    .From(Vector3.zero)
                    .onStart = i switch
                {
                    0 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIGGEST_FX_1,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    1 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIGGEST_FX_2,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    2 => () => PhaseItem.CreateEffect(GameStatics.CreateObjectFX,
                        StringLib.NIGIRI_EFFECT_BIGGEST_FX_3,
                        _createdPrefab.transform.position,_createdPrefab.transform.rotation),
                    
                    _ => null
                };
               
                _createdPrefab.transform.parent = _nigirisMainObject.transform;
                
                _createdPrefab.transform.DOMove(Vector3.zero, 0.9f)
                    .SetDelay(0.80f)
                    .SetRecyclable(true);
            }

            // Pieces appear 0.9 s apart; with three plates the loop adds 2.7 s before OnComplete.
            yield return new WaitForSeconds(0.9f);
        }

        // Raised 0.9 s after the last piece is spawned, while its scale and move tweens still have
        // about 0.9 s and 0.8 s left to run.
        OnComplete?.Invoke();
    }

    /// <summary>
    /// Builds one empty marker per plate at the centre of its trigger box, scaled to the box size,
    /// so the sauce object gets positions and sizes as transforms. Markers are parented to the
    /// plate root after placement, which keeps their world position, and the array index matches
    /// the plate index.
    /// </summary>
    Transform[] SouceSurvingTranforms()
    {
        var _transforms = new Transform[plates.Count];

        for (var i = 0; i < plates.Count; i++)
        {
            var _sideTriggerPoint = new GameObject($"triggerPoint_{i}")
            {
                transform =
                {
                    position = plates[i].triggerBounds.center,
                }
            };
            
            _sideTriggerPoint.transform.localScale = plates[i].triggerBounds.size;
            _sideTriggerPoint.transform.parent = plate.transform;
            
            
            _transforms[i] = _sideTriggerPoint.transform;
        }

        return _transforms;
    }
}
