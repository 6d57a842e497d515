/*
 * Tracks a combo multiplier for the player's roll. InitializeWithRoll binds the roll, finds the
 * boost widget and calls Reset. Between BeginCollect and EndCollect, each Collect raises Step and
 * works out the multiplier again from stepMultipliers. Outside a collect, Update drains the
 * multiplier after a timeout; Deplete lowers it and Break resets it. Changes are posted through
 * EventProcess, and the roll's Boosting flag follows collecting.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

public class XSystem : SerializedMonoBehaviour
{
    /// <summary>
    /// Thresholds read by GetMultiplierAtStep; the last entry is also the top factor once Step is
    /// past every threshold.
    /// </summary>
    [SerializeField] private float[] stepMultipliers;
    
    [Header("Deplete during Not collecting")]
    [SerializeField] private float timeoutToDeplete;
    [SerializeField] private float speedTimeoutDeplete;
    private float idleTime;
    
    [Header("Deplete during NOT Brake")]
    [SerializeField] private float speedBrakeDeplete;
    
    private float _multiplier;
    
    public float Multiplier
    {
        get => _multiplier;
        private set => _multiplier = value;
    }
    
    private WidgetXBoost _widgetXBoost;
    
    private PlayerRoll _playerRoll;

    private bool isNowCollect;
    
    public static XSystem Instance { get; private set; }
    
    [SerializeField]
    public List<IXSystemStage> stages;
    
    [ShowInInspector]
    [ReadOnly]
    public int Step { get; private set; }
    private int selectedStage = -1;
    private IXSystemStage stage;
    public bool IsActive { get; set; }

    public void Reset()
    {
        Step = 0;
        IsActive = true;
        isNowCollect = false;
        _multiplier = 1;
        idleTime = 0;
        
        _widgetXBoost.ResetSystem();
    }

    public void Stop()
    {
        IsActive = false;
        Step = 0;
        
        _playerRoll.Boosting(false);
    }

    /// <summary>
    /// Must run before the other calls, because Reset, Collect and Break use the widget found here
    /// and BeginCollect, EndCollect and Stop use the roll.
    /// </summary>
    public void InitializeWithRoll(PlayerRoll playerRoll)
    {
        _playerRoll = playerRoll;

        if (_widgetXBoost == null)
        {
            _widgetXBoost = GameObject.FindObjectOfType<WidgetXBoost>();
        }
        
        Reset();
    }

    public void BeginCollect()
    {
        isNowCollect = true;
        
        _playerRoll.Boosting(true);
    }

    private float GetMultiplierAtStep(int step)
    {
        // Picks the first threshold not below step; with {5, 10}, step 3 gives 3/5 × 1 = 0.6 and
        // step 7 gives 7/10 × 1.2 = 0.84.
        var idx = Array.FindIndex(stepMultipliers, m => !(step > m));
        // Past every threshold the span is 12 steps, scaled by the last entry: step 11 gives 11/12
        // × 10 ≈ 9.17, and from step 13 on the result is 1.
        var steps = idx == -1 ? 12 : (int)stepMultipliers[idx];
        return step > steps ? 1 : (float) step / steps * ( idx == -1 ? stepMultipliers[stepMultipliers.Length - 1] : (1f + (idx) * 0.2f ));
    }

    public void Collect()
    {
        var oldMultiplier = _multiplier;
        Step++;

        _widgetXBoost.SetProgressValue(Step);
        
        // Rounds up to one decimal, so 0.84 becomes 0.9.
        _multiplier = Mathf.Ceil(GetMultiplierAtStep(Step) * 10) / 10;

        EventProcess.MultiplierChanged(this, oldMultiplier, _multiplier);
    }

    public void Deplete()
    {
        // Lowers the multiplier by speedBrakeDeplete per second of frame time, kept within 1 to
        // 12; Step then follows its whole part, so 3.7 gives Step 3.
        _multiplier = Mathf.Clamp(_multiplier - speedBrakeDeplete * Time.deltaTime, 1f, 12f);

        Step = (int) Mathf.Floor(_multiplier);
    }

    public void Break()
    {
        var oldMultiplier = _multiplier;
        _multiplier = 1;
        Step = 0;
        
        _widgetXBoost.ResetSystem();
        
        EventProcess.MultiplierChanged(this, oldMultiplier, _multiplier);
    }

    public void EndCollect()
    {
        isNowCollect = false;
        idleTime = 0;
        
        _playerRoll.Boosting(false);

        EventProcess.LevelMultihit(_multiplier);
    }

    private void SelectStage(int index)
    {
        // The stage is looked up again only when the index changes; stages needs at least one
        // entry, since Update selects index 0 every frame.
        if (index == selectedStage) return;

        selectedStage = index;
        stage = stages[index];
    }

    private void Update()
    {
        if (IsActive)
        {
            if (!isNowCollect)
            {
                // Drain starts only after more than timeoutToDeplete seconds outside a collect;
                // Reset and EndCollect start the count again.
                if (idleTime > timeoutToDeplete)
                {
                    _multiplier = Mathf.Clamp(_multiplier - speedTimeoutDeplete * Time.deltaTime, 1f, 12f);

                    Step = (int) Mathf.Floor(_multiplier);
                }
                else
                {
                    idleTime += Time.deltaTime;
                }
            }
        }
        
        // No stage is selected at the start, so the first frame sets stage to the first one.
        SelectStage(0);

        if (stage != null)
        {
            stage.OnStay();
        }
    }
}
