/*
 * A game phase that Prepare sets up by making a dish from the prefab and the WokSurvingStart
 * object from Resources, and by passing the libra zones to it. Execute then finds that object's
 * WokSurvingStartPhase, routes its completion to CompletePhase, launches it with the dish and
 * shows the HUD libra widget. Prepare must run before Execute, and Execute before Clear, because
 * each step reads the fields the one before it filled.
 */
using DG.Tweening;
using UnityEngine;

public class WokSurvingStartPhaseData : GamePhase
{
    [SerializeField] private GameObject _dishPrefab;
    [Header("Libra")]
    [SerializeField, Range(0.0f, 0.5f)] private float _orangeZone;
    [SerializeField, Range(0.0f, 0.5f)] private float _greenZone;

    private ISurvDish _dish;
    private WokSurvingStartPhase _wokSurvingStartPhase;
    private GameObject _phaseObject;
    public override void Clear()
    {
        // Tips the wok and sinks wok and cap below the table over one second; the phase object and
        // the dish are destroyed after the same second so the tweens can finish.
        _wokSurvingStartPhase.Wok.Transform.Rotate(0, 0, 190);
        _wokSurvingStartPhase.Wok.Transform.DOMove(new Vector3(0, -2, 0), 1f);
        _wokSurvingStartPhase.Wok.WokCapMesh.transform.parent.DOMove(
            new Vector3(_wokSurvingStartPhase.Wok.WokMesh.transform.position.x, 
                -7, _wokSurvingStartPhase.Wok.WokMesh.transform.position.z), 1f);
        _wokSurvingStartPhase.Clear();
        Destroy(_phaseObject, 1f);
        Destroy(_wokSurvingStartPhase.Wok.Transform.gameObject, 1f);
    }

    public override void Execute()
    {
        _wokSurvingStartPhase = _phaseObject.GetComponent<WokSurvingStartPhase>();
        _wokSurvingStartPhase.OnComplete += CompletePhase;
        _wokSurvingStartPhase.Launch(_dish);
        
        UIModule.GetUi<HUD>(UIType.HUD).ShowLibraWidget();
    }
    
    /// <summary>
    /// Looks on the prefab asset itself, not on the dish made from it in Prepare, and gives null
    /// when the prefab has no T component.
    /// </summary>
    private T GetSurvDishFromPrefab<T>() where T : class, ISurvDish
    {
        return _dishPrefab.TryGetComponent<T>(out var dish) ? dish : null;
    }

    public override void Prepare(LevelData levelData)
    {
        _dish = Instantiate(_dishPrefab).GetComponent<ISurvDish>();
        
        _phaseObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WokSurvingStart"));
        _phaseObject.SetActive(true);
      
        WokSurvingStartPhase wokSurvingStartPhase = _phaseObject.GetComponent<WokSurvingStartPhase>();
        // The green zone goes first and the orange zone second; both range from 0 to 0.5.
        wokSurvingStartPhase.LaunchLibra(new float[]{_greenZone, _orangeZone});
    }
}
