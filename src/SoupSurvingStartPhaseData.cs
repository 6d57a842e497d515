/*
 * Starts serving soup. Prepare loads the WokSurvingStart prefab from Resources, instantiates the
 * dish and places it. It then subscribes completion and leaves the phase inactive. Execute
 * activates the phase and launches it with the dish. Clear marks the dish succeeded, files it
 * among the first plating's red or blue plates by color, and clears the phase.
 */
using UnityEngine;

public class SoupSurvingStartPhaseData : GamePhase
{
    [SerializeField] private GameObject _dishPrefab;

    private ISurvDish _dish;
    private WokSurvingStartPhase _wokSurvingStartPhase;
    private GameObject _phaseObject;

    public override void Clear()
    {
        _dish.PhaseData.Succeeded = true;

        // Dishes of any other color are marked succeeded but are added to neither list.
        switch(_dish.ColorType)
        {
            case ColorType.Red:
                GameManager.Instance.CurrentLevelData.Result.Platings[0].RedPlates.Add(_dish);
                break;
            case ColorType.Blue:
                GameManager.Instance.CurrentLevelData.Result.Platings[0].BluePlates.Add(_dish);
                break;
        }

        _wokSurvingStartPhase.Clear();
    }

    public override void Execute()
    {
        _phaseObject.SetActive(true);
        _wokSurvingStartPhase.Launch(_dish);
    }

    private T GetSurvDishFromPrefab<T>() where T : class, ISurvDish
    {
        return _dishPrefab.GetComponent<T>();
    }

    public override void Prepare(LevelData levelData)
    {
        // The phase object is the WokSurvingStart prefab and stays inactive until Execute.
        _phaseObject = Instantiate(Resources.Load<GameObject>("WokSurvingStart"));
        _dish = Instantiate(_dishPrefab).GetComponent<ISurvDish>();
        _wokSurvingStartPhase = _phaseObject.GetComponent<WokSurvingStartPhase>();

        // Relies on a KettlePhase object still existing from the previous phase, with its
        // soupInstance set during Launch.
        var soupPhase = FindObjectOfType<KettlePhase>();
        // The dish spawns at the soup fill when the kettle's phase is found, otherwise at the product
        // object.
        var position = soupPhase != null ?
            soupPhase.SoupSubstanceData.soupInstance.GetComponent<SoupFill>().transform.position :
            _wokSurvingStartPhase.ProductObject.transform.position;

        _dish.Create(position, _phaseObject);
        _wokSurvingStartPhase.OnComplete += CompletePhase;
        // Deactivated after Create, so the dish is set up against the object before it stays
        // hidden until Execute.
        _phaseObject.SetActive(false);
    }
}
