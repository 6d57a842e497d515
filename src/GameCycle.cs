using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityPackages.CodeBase.Patterns.EventAggregator;
using Random = UnityEngine.Random;


public class GameCycle : Singleton<GameCycle>
{
    [SerializeField, ReadOnly] private LevelData level;

    private int nextPhaseNumber = 1;
    
    private int currentPhaseNumber;

    private LevelFinish levelFinish;

    public Transform currentPhaseTransform;

    [SerializeField] private PersonsQueue personsQueue;

    public PersonsQueue ActivePersonsQueue { get; set; }

    public PersonsQueue NextPersonsQueue { get; set; }
    
    public OrderTable ActiveOrderTable { get; set; }
    
    public OrderTable NextOrderTable { get; set; }

    public GamePhase CurrentGamePhase { get; private set; }

    /// <summary>The level the cycle plays, which from 1008 upward stays the same.</summary>
    public LevelData Level => level;

    public void StartCycle()
    {
        FindObjectOfType<SetupSound>().Setup();
        MenuUI.Instance.HideMenu();
        ActivePersonsQueue.InitializeQueueOfPersons();
        Runtime.Instance.StartLevel();
        ToNextPhase();
    }

    public void ToNextPhase()
    {
        // Every phase has run, so the next level starts. Phase 1 runs at once and nextPhaseNumber
        // moves to 2 for the next call.
        if (nextPhaseNumber > level.LevelStages.Count)
        {
            int lvl = PlayerData.Instance.level;
            // From 1008 upward level keeps its current data.
            if (lvl < 1008)
            {
                // Reads the level the counter points at; Complete has moved it on.
                level = GameManager.Instance.CurrentLevelData;
            }
            
            // The counter moves on before the phase runs, as a phase may complete at once.
            currentPhaseNumber = 1;
            nextPhaseNumber = 2;
            
            EventProcess.LevelStarted();
            Runtime.Instance.StartLevel();
            ExecutePhase(1);
            return;
        }
        
        // nextPhaseNumber counts from 1, so phase n is element n - 1 of level.LevelStages.
        if (nextPhaseNumber <= level.LevelStages.Count)
        {
            currentPhaseNumber = nextPhaseNumber;
            nextPhaseNumber++;
            EventAggregator.Post(this, new GamePhaseEvent
            {
                GamePhase = currentPhaseNumber,
                Order = ActiveOrderTable,
                PersonsQueue = ActivePersonsQueue
            });
            ExecutePhase(currentPhaseNumber);
        }
        else
        {
            currentPhaseNumber = nextPhaseNumber = 1;
        }
    }

    private void ExecutePhase(int number)
    {
        if (currentPhaseTransform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while this
            // loop runs.
            for (int i = 0; i < currentPhaseTransform.childCount; i++)
            {
                Destroy(currentPhaseTransform.GetChild(i).gameObject);
            }
        }

        GamePhase gamePhase = level.LevelStages[number - 1];
        CurrentGamePhase = gamePhase;
        // The last phase completes the level.
        gamePhase.Completed = number < level.LevelStages.Count ? (Action)ToNextPhase : () => { StartCoroutine(Complete()); };
        gamePhase.Prepare(level);
        gamePhase.Execute();

        // Unloading and collecting after every phase frees what the destroyed objects held, at the
        // cost of a pause.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    private void ClearPhases()
    {
        level.LevelStages.ForEach(x => x.Clear());
    }

    protected override void Setup()
    {
        // Past the last level the levels start again from the first.
        level = GameManager.Instance.CurrentLevelData;
        ActivePersonsQueue = personsQueue;
        ActiveOrderTable = FindObjectOfType<OrderTable>();
    }

    public void LoadFirst()
    {
        MenuUI.Instance.ShowMenu();
        Prepare(level);
    }

    /// <summary>
    /// The level is finished, its phases cleared, and the player moves on to the next level.
    /// </summary>
    public IEnumerator Complete()
    {
        yield return ActivePersonsQueue.MakePersonMood();
        levelFinish = Runtime.Instance.LevelFinishModule;
        yield return levelFinish.FinishCoroutine();
        ClearPhases();
        CustomerController.Instance.goodMorsWeight = CustomerController.Instance.badMorsWeight = 0f;
        GameController.Instance.IncreaseLevel();
        ToNextPhase();
    }

    public void RestartCurrentPhase()
    {
        PlayerData.Instance.ClearAll();
            
        // The current phase is cleared and runs again (the first, if none has run yet).
        CurrentGamePhase?.Clear();
        nextPhaseNumber = Mathf.Max(currentPhaseNumber, 1);
        LoadFirst();
    }

    /// <summary>
    /// Throws when levelData is null, and otherwise starts the cycle straight away.
    /// </summary>
    public void Prepare(LevelData levelData)
    {
        if (levelData != null)
        {
            StartCycle();
        }
        else
        {
            throw new Exception("LevelData is null");
        }
    }

    public void SkipLevel()
    {
        ReportWithTime.Instance.SendReportLevelWin();
        StartCoroutine(Complete());
    }
}
