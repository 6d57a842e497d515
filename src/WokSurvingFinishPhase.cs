/*
 * Places the served dish on the plate and then glides the camera to the wok spawn point. Launch
 * stores the dish and runs the placement at once, and the placement starts the camera coroutine.
 */
using System.Collections;
using UnityEngine;

public class WokSurvingFinishPhase : MonoBehaviour
{
	public GameObject Dishlate => _dishPlate == null ? _wokSpawnPosition.gameObject : _dishPlate.gameObject;
	public GameObject SurvingDish => _survingDish;
	public WokPhaseType WokPhaseType => WokPhaseType.Finish;

	private GameObject _survingDish;

	[SerializeField]
	private Camera _camera;

	[SerializeField]
	private Transform _dishPlate;
	[SerializeField, Header("WokTransform")]
	private Transform _wokSpawnPosition;

	[SerializeField]
	private AnimationCurve _dropToTableCurve;
	[SerializeField]
	private float _durationToTable, _startYOffset;

	[SerializeField]
	private GameObject _wokFallEffectPrefab;

	public void Launch(GameObject wok)
	{
		_survingDish = wok;
		UpdateWokPosition();
	}

	private void UpdateWokPosition()
	{
		Wok wok;
		// The Wok may be on the dish itself or on a child, inactive ones included; with neither,
		// placement stops with an exception.
		if (!_survingDish.TryGetComponent(out wok))
			wok = _survingDish.GetComponentInChildren<Wok>(true);
		if (wok == null)
			throw new UnityException($"Wok not find on wok.");
		wok.GetComponent<MeshRenderer>().enabled = true;
		wok.transform.position = _dishPlate.position;
		wok.transform.eulerAngles = transform.eulerAngles;
		wok.transform.rotation = Quaternion.identity;
		_survingDish.transform.position = _dishPlate.position;
		_survingDish.transform.eulerAngles = transform.eulerAngles;
		_survingDish.transform.rotation = Quaternion.identity;
		_survingDish.transform.localScale = _dishPlate.localScale;

		WokOnPlateHandler();
	}

	private void WokOnPlateHandler()
	{
		StartCoroutine(UpdateCameraPosition());
	}

	private IEnumerator UpdateCameraPosition()
	{
		// Each frame covers a share of the remaining distance equal to unscaled delta time times
		// the zoom speed, so 0.02 s at speed 5 moves 10%. Unscaled time keeps the camera moving
		// when the time scale is zero, and the loop ends once it is within 0.01 units.
		while(Vector3.Distance(_camera.transform.position, _wokSpawnPosition.position) > 0.01)
		{
			_camera.transform.position = Vector3.Slerp(_camera.transform.position, _wokSpawnPosition.position, Time.unscaledDeltaTime * Game.Instance.CameraController.ZoomSpeed);
			yield return null;
		}
	}
}
