using System.Runtime.InteropServices;

using DG.Tweening;

using UnityEngine;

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

	public bool IsBarFinished
	{
		get
		{
			return false;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// [Optional] lets callers omit upgradeButton. It then arrives as null and must be handled as
	/// absent.
	/// </summary>
	public void UpdateDisplay([Optional] UpgradeButton upgradeButton, bool immediate = false)
	{
	}

	private void OnProgressFinished()
	{
	}

	private void CheckForFinishBar()
	{
	}

	private int CurrentUpdatesCount()
	{
		return default(int);
	}
}
