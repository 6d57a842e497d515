/*
 * Starts the serving stage: Launch resolves the wok, has it hand its foods to the transformer,
 * moves it to the spawn point and schedules the tutorial. The tutorial canvas is shown after a
 * delay unless StopTutorialUpdate cancels it first; the tutorial flag is true only while that wait
 * runs.
 */
using System.Collections;
using UnityEngine;

public class WokSurvingPhase : MonoBehaviour, IOrder
{
	public bool IsAccount => false;

	public OrderPhaseType PhaseType => OrderPhaseType.Wok;

	public Wok Wok => _wok;

	public WokPhaseType WokPhaseType => WokPhaseType.Surving;

	public bool IsTutorialInShowProcess
	{
		get
		{
			return _tutorialInShow;
		}
		set
		{
			_tutorialInShow = value;
		}
	}

	private Wok _wok;

	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private Transform _wokSpawnPosition;

	[SerializeField]
	private float _tutorialAppearTime;
	private bool _tutorialInShow;
	private Coroutine _tutorialCoroutine;

	public void Launch()
	{
		_wok = TransactionService.Container.Resolve<Wok>();
		RegisterOrder();
		UpdateWokPosition();
		UpdateCameraPosition();
		LaunchTutorial();
	}

	private void RegisterOrder()
	{
		Wok wok;
		if (!_wok.TryGetComponent(out wok))
		{
			wok = _wok.gameObject.GetComponentInChildren<Wok>();
		}

		wok.LaunchOnSurving(this);
	}

	private void UpdateWokPosition()
	{
		_wok.DishPosition = _wokSpawnPosition.position;
	}

	private void UpdateCameraPosition()
	{
	}

	private void LaunchTutorial()
	{
		// A wait already in progress is not started again.
		if (_tutorialInShow)
			return;
		TutorialCanvas tutorialCanvas;

		tutorialCanvas = UIManager.Instance.TutorialCanvas;
		// These flag changes leave the canvas inactive and not in kitchen mode until the delayed
		// coroutine shows it.
		tutorialCanvas.IsActive = false;
		tutorialCanvas.IsActive = true;
		tutorialCanvas.IsActive = false;
		tutorialCanvas.IsKitchenTutorial = false;
		tutorialCanvas.IsActive = false;
		tutorialCanvas.IsKitchenTutorial = false;

		_tutorialCoroutine = StartCoroutine(UpdateTutorialState());
	}

	public void StopTutorialUpdate()
	{
		if (_tutorialCoroutine != null)
			StopCoroutine(_tutorialCoroutine);
		// Clearing the flag lets a later Launch schedule the tutorial again.
		_tutorialInShow = false;
	}

	private IEnumerator UpdateTutorialState()
	{
		_tutorialInShow = true;
		yield return (new WaitForSeconds(_tutorialAppearTime));
		UIManager.Instance.TutorialCanvas.IsActive = true;
		_tutorialInShow = false;
	}

	public int GetResult()
	{
		return 0;
	}
}
