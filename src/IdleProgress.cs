using System.Linq;
using System.Runtime.InteropServices;

using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class IdleProgress : MonoBehaviour
{
	/// <summary>
	/// Each of the three tiers pairs an update count with an Inventory.Item granted for it,
	/// configured in the inspector.
	/// </summary>
	[Header("Parameters")]
	[SerializeField]
	[Header("For first")]
	private int _firstUpdate;

	[SerializeField]
	private Inventory.Item _firstPresent;

	[SerializeField]
	[Header("For second")]
	private int _secondUpdate;

	[SerializeField]
	private Inventory.Item _secondPresent;

	[SerializeField]
	[Header("For third")]
	private int _thirdUpdate;

	[SerializeField]
	private Inventory.Item _thirdPresent;

	[SerializeField]
	[Header("First level(Tables)")]
	private int _firstLevelTables;

	private Inventory.Item _present;

	private WidgetIdleProgress _widgetIdleProgress;

	private Tweener _updateTweener;

	private bool _isFinishedBar;

	public IdleCalculator calc = new IdleCalculator();

	/// <summary>
	/// The money shown flying to the wallet while customers pay.
	/// </summary>
	public Image moneyView;

	public bool IsBarFinished
	{
		get
		{
			return _isFinishedBar;
		}
	}

	private void Awake()
	{
		_widgetIdleProgress = FindObjectOfType<WidgetIdleProgress>(true);
	}

	private void Start()
	{
		_isFinishedBar = _thirdPresent.Buyed;
		UpdateDisplay(null, true);
	}

	/// <summary>
	/// [Optional] lets callers omit upgradeButton. It then arrives as null and must be handled as
	/// absent.
	/// </summary>
	public void UpdateDisplay([Optional] UpgradeButton upgradeButton, bool immediate = false)
	{
		float progress = Mathf.Clamp01((float)CurrentUpdatesCount() / TierTarget());
		_updateTweener?.Kill();
		if (immediate)
		{
			_widgetIdleProgress.SetProgress(progress);
			CheckForFinishBar();
			return;
		}
		if (upgradeButton != null)
		{
			_widgetIdleProgress.StartSpawnDiamondsProcess(upgradeButton.transform, _widgetIdleProgress.transform, progress);
		}
		float shown = _widgetIdleProgress.CurrentProgressValue;
		_updateTweener = DOTween.To(() => shown, x => _widgetIdleProgress.SetProgress(shown = x), progress, 0.5f).OnComplete(CheckForFinishBar);
	}

	/// <summary>
	/// The tier's present is given and the bar starts on the next tier; it is finished once the
	/// third present is had.
	/// </summary>
	private void OnProgressFinished()
	{
		_present.Buyed = true;
		_isFinishedBar = _thirdPresent.Buyed;
		UpdateDisplay(null, true);
	}

	private void CheckForFinishBar()
	{
		if (!_isFinishedBar && CurrentUpdatesCount() >= TierTarget())
		{
			OnProgressFinished();
		}
	}

	/// <summary>
	/// The upgrades bought in the room: the room items' levels above the tables' first levels.
	/// </summary>
	private int CurrentUpdatesCount()
	{
		return PlayerData.Instance.roomItemsStates.Value.Sum(x => x.level) - _firstLevelTables;
	}

	/// <summary>
	/// The update count of the first tier whose present is not yet had; past the second, the third.
	/// </summary>
	private int TierTarget()
	{
		_present = !_firstPresent.Buyed ? _firstPresent : !_secondPresent.Buyed ? _secondPresent : _thirdPresent;
		return _present == _firstPresent ? _firstUpdate : _present == _secondPresent ? _secondUpdate : _thirdUpdate;
	}
}