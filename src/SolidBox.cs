using System;
using System.Collections.Generic;
using DG.Tweening;
using Rewards;
using UnityEngine;
public class SolidBox : Filler
{
    [SerializeField]
    private Transform bottom;
    [SerializeField]
    private Transform coinsCollider;
    [SerializeField]
    private List<GameObject> coins;
    [SerializeField]
    private GameObject coinPrefab;
    [SerializeField]
    private Transform parent;
    [SerializeField]
    [Range(0f, 1f)]
    private float amount = 0.67f;
    private float coninsColliderStartPosY;
    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// The Button attribute exposes this method as an inspector button, so it can be run by hand
    /// from the editor.
    /// </summary>
    [Button]
    public void GenerateCoins()
    {
    }

    [Button]
    public void StopGenerate()
    {
    }

    private void Monetka()
    {
    }

    /// <summary>
    /// This parameter hides the amount field inside the method, so the field has to be reached as
    /// this.amount.
    /// </summary>
    public override void SetFillAmount(float amount)
    {
    }

    public override void SetShakingAmount(float amount)
    {
    }

    public SolidBox()
    {
    }
}
