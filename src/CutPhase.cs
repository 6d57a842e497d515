/*
 * Runs the cutting step on a roll. Launch hands the roll to the knife, adds a CuttingOrder
 * component to this object, passes it SetOutput as a callback, and starts it. When the order
 * reports its sliced rolls, the first one goes into GameStash.Roll and OnComplete fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CutPhase : MonoBehaviour
{
    [SerializeField] private PlayerKnife playerKnifePrefab;
    private PlayerRoll playerRoll;
    private PlayerKnife playerKnife;
    private CuttingOrder _cuttingOrder;
    private bool _isSkip;

    public CuttingOrder CuttingOrder => _cuttingOrder;

    /// <summary>
    /// Raised once the cut roll has gone on.
    /// </summary>
    public event Action OnComplete;

    [SerializeField] private float _zRollsOffset;

    void Start()
    {
    }

    public void Launch(PlayerRoll playerRoll, bool isSkip)
    {
        this.playerRoll = playerRoll;
        playerKnife = playerKnifePrefab;
        playerKnife.Prepare(playerRoll);
        _isSkip = isSkip;

        _cuttingOrder = gameObject.AddComponent<CuttingOrder>();
        _cuttingOrder.SetOutput(SetOutput);
        _cuttingOrder.Launch(isSkip);
    }
    
    private void SetOutput(List<GameObject> slicedRolls)
    {
        // Only the first sliced roll is kept, so the list must have at least one entry.
        GameStash.Roll = slicedRolls[0];
        OnComplete?.Invoke();
    }

    IEnumerator Slicing(bool isSkip)
    {
        yield break;
    }
}
