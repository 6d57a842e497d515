/*
 * Serves the sliced rolls of the last rolling level onto a finished dish. Launch spawns the dish
 * and starts a coroutine that hands each slice to a SouceSurving component one at a time,
 * recording it in GameStash.RollsOnPlate. Once the last slice is taken, the dish shape is switched
 * on and OnComplete fires a frame later.
 */
using DG.Tweening;
using Phases.Rolling;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RollsSurvingPhase : MonoBehaviour
{
    /// <summary>
    /// Final dish for rolls surving phase
    /// </summary>
    [SerializeField]
    private FinishDish finishDishPrefab;

    /// <summary>
    /// Take ingredients from each souce
    /// </summary>
    private SouceSurving _souceSurving;

    public FinishDish FinishDish { get; private set; }

    /// <summary>
    /// Raised once every slice is served and the dish shape shows.
    /// </summary>
    public event System.Action OnComplete;

    public void Launch()
    {
        FinishDish = Instantiate(finishDishPrefab, new Vector3(0, 5, 0), Quaternion.identity);

        RollingLevelObject levelObject = GameManager.Instance.LastRollingDish;
        List<GameObject> slicedRolls = levelObject.GetComponentInChildren<SlicingSystem>().Container;

        StartCoroutine(Surving(slicedRolls));
    }

    /// <summary>
    /// After each slice is handed over, the coroutine waits 0.1 seconds and then until the source
    /// at the same index has an owner, so slices are served strictly in order. With no slices, the
    /// dish shape shows at once.
    /// </summary>
    private IEnumerator Surving(List<GameObject> slicedRolls)
    {
        _souceSurving = gameObject.AddComponent<SouceSurving>();
        _souceSurving.Startup(SouceSurvingTranforms(), FinishDish);

        // The list is cleared before the loop so the plate holds only this serving's slices.
        GameStash.RollsOnPlate.Clear();
        for (int i = 0; i < slicedRolls.Count; i++)
        {
            _souceSurving.TakeFrom(slicedRolls[i].transform);
            GameStash.RollsOnPlate.Add(slicedRolls[i]);
            yield return new WaitForSeconds(0.1f);
            yield return new WaitWhile(() => _souceSurving.Souces[i].Owner == null);
        }

        SetFinishDishMesh(true);

        yield return null;
        OnComplete?.Invoke();
    }

    private void SetFinishDishMesh(bool state)
    {
        FinishDish.SetShapeState(state);
    }

    private Transform[] SouceSurvingTranforms()
    {
        return new Transform[]
        {
            FinishDish.Base,
            FinishDish.Sauce,
            FinishDish.Salad,
            FinishDish.Kjotleta,
            FinishDish.Cheese
        };
    }
}
