/*
 * Drives the level lifecycle from a singleton. LoadLevel picks the locations matching the current
 * level index and resets per-level flags. StartLevel registers the order and moves the game to the
 * Start state. CompleteLevel or Fail end play by setting IsFinish and stopping music and lower
 * transitions. Setup attaches the LevelFinish and LevelOrder components that the reward-video
 * handlers later reach through LevelFinishModule, and those handlers clear the Boosted flag that
 * TeaBank.TrackRewardedOffer sets.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

public class Runtime : Singleton<Runtime>
{
	[TableList][SerializeField] public List<Location> allLocations;
	[ReadOnly] public Location[] locations;
	private LevelFinish levelFinish;
	private LevelOrder levelOrder;
	private bool isCameraReset;
	private ComplexSurface.IngredientTypes newIngredientType;
	public LevelFinish LevelFinishModule { get => levelFinish; }
	public LevelOrder LevelOrder { get => levelOrder; }
	public int RewardStars { get; private set; }
	public bool Boosted { get; set; } = false;
	private bool IsPlay => !GameManager.Instance.IsFinish;
	public LevelData CurrentLevelData => GameManager.Instance.CurrentLevelData;
	[ShowInInspector] public LevelData DebugLevelData { get; private set; }
	private LevelData NextLevelData => GameManager.Instance.NextLevelData;
	public Location CurrentLocationData => locations != null && locations.Length > 0 ? locations[0] : null;
	public ComplexSurface.IngredientTypes NewIngredientType => newIngredientType;
	public int LevelCircle => GameManager.Instance.LevelCircle;
	public List<Location> AllLocations => allLocations;
	public void LoadLevel()
    {
        // A location matches when levelIndexMin <= levelIndex and levelIndexMax is either 0,
        // meaning no upper bound, or >= levelIndex. For levelIndex 5, a range 3..0 matches while
        // 3..4 does not.
        locations = allLocations.Where(x => x.levelIndexMin <= LevelData.levelIndex && (x.levelIndexMax == 0 || x.levelIndexMax >= LevelData.levelIndex)).ToArray();
        // With no match, the resets below are skipped and CurrentLocationData returns null.
        if (locations.Length == 0)
        {
            Debug.Log("Location not found, check 'allLocations'");
            return;
        }
        RewardStars = 0;
        VO.LoadSettings();
        GameManager.Instance.IsOrderResult = false;
        GameManager.Instance.IsDoctorMan = GameManager.Instance.DoctorID != PrefabBank.DoctorType.empty;
    }
	public void Fail()
    {
        GameManager.Instance.IsFinish = true;
        BackgroundMusic.StopBackgroundMusic();
        ObjectBank.DisableAllLowerTransitions();
    }

    public void StartLevel()
    {
        Order.Instance.RegisterOrder(GameCycle.Instance.Level);
        // Once Time.time passes 3600 seconds, a player without a doctor goes straight to
        // CompleteLevel, after the order has already been registered.
        if (Time.time > 3600 && !GameManager.Instance.IsDoctorMan)
        {
            CompleteLevel();
            return;
        }

        UIBus.FlareBurst();
        GameManager.Instance.GenerateNextAction?.Invoke();
        Id.GameStateChange(GameState.Start);
        GameManager.Instance.GenerateNextAction?.Invoke();
        GameManager.Instance.SetSpeedCoeff(Time.time);
        // Transition level is elapsed seconds divided by 1800 and truncated, e.g. Time.time 2700
        // gives 1.
        ObjectBank.SetTransitionLevel((int)(Time.time / 1800f));
    }
    public void CompleteLevel()
    {
        Id.GameStateChange(GameState.Finish);
        GameManager.Instance.IsFinish = true;
        BackgroundMusic.StopBackgroundMusic();
        ObjectBank.DisableAllLowerTransitions();

        // Unlike Fail, completion also zeroes the static helper tallies and gives them fresh
        // lists, so the next level starts from empty.
        HomeObjectAdditionalHelper.Bad = 0;
        HomeObjectAdditionalHelper.Good = 0;
        HomeObjectAdditionalHelper.Offers = new List<Id>();
        HomeObjectAdditionalHelper.Adds = new List<Id>();
        HomeObjectAdditionalHelper.WinkType = BuildingWinkType.Win;
        HomeObjectAdditionalHelper.AddPressCount = 0;
        HomeObjectAdditionalHelper.UpgTimes = new List<int>();
        HomeObjectAdditionalHelper.Bank = 0;
        Tools.Distance = 0;
    }

    public void ContinueAfterOrderResultScreen()
    {
        GameManager.Instance.IsOrderResult = false;
        StartLevel();
    }

    public void AfterTeabankAction()
    {
        LevelFinishModule.ShowRewardedVideoTeabank();
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);

        Boosted = false;
    }

    public void AfterPresentAction()
    {
        LevelFinishModule.ShowRewardedVideoPresent();
        UIScreens.Instance.GoToScreen(TypeScreen.START_GAME);

        Boosted = false;
    }

	protected override void Setup()
	{
		base.Setup();

		// Both modules are added to this same GameObject during Setup, so LevelFinishModule exists
		// before the reward-video handlers call it.
		levelFinish = gameObject.AddComponent<LevelFinish>();
		levelOrder = gameObject.AddComponent<LevelOrder>();

		RewardStars = 0;
	}

    private void Start()
    {
        isCameraReset = false;

        VO.LoadSettings();
    }
}
