using UnityEngine;

public class SoupSurvingStartPhaseData : GamePhase
{
    [SerializeField] private GameObject _dishPrefab;

    private ISurvDish _dish;
    private WokSurvingStartPhase _wokSurvingStartPhase;
    private GameObject _phaseObject;

    public override void Clear()
    {
        // Clear always marks the dish as succeeded and files it under the first plating by color;
        // other colors are not recorded.
        _dish.PhaseData.Succeeded = true;

        switch(_dish.ColorType)
        {
            case ColorType.Red:
                CookingLevelDataContainer.CurrentLevelData.Result.Platings[0].RedPlates.Add(_dish);
                break;
            case ColorType.Blue:
                CookingLevelDataContainer.CurrentLevelData.Result.Platings[0].BluePlates.Add(_dish);
                break;
        }

        _wokSurvingStartPhase.Clear();
    }

    public override void Execute()
    {
        _phaseObject.SetActive(true);
    }

    private T GetSurvDishFromPrefab<T>() where T : class, ISurvDish
    {
        return _dishPrefab.GetComponent<T>();
    }

    public override void Prepare(LevelData levelData)
    {
        // The phase object is named after WokSurvingStartPhase and stays inactive until Execute.
        _phaseObject = new GameObject(nameof(WokSurvingStartPhase));
        _dish = GetSurvDishFromPrefab<ISurvDish>();

        var soupPhase = _wokSurvingStartPhase.gameObject.GetComponent<SoupPhaseData>();
        // The dish spawns at the soup fill when a SoupPhaseData is found, otherwise at the product
        // object.
        var position = soupPhase != null ?
            soupPhase.SoupSubstanceData.soupInstance.GetComponent<SoupFill>().transform.position :
            _wokSurvingStartPhase.ProductObject.transform.position;

        _dish.Create(position, _phaseObject);
        var phase = _phaseObject.AddComponent<WokSurvingStartPhase>();
        _wokSurvingStartPhase = phase;
        // Phase completion is forwarded straight to CompletePhase.
        _wokSurvingStartPhase.OnComplete += CompletePhase;
        _phaseObject.SetActive(false);
    }
}
