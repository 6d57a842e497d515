/*
 * Keeps a coin pile inside a box: the fill amount from Filler sets how high the coins' floor sits
 * between the bottom and its start height, the shake amount rocks the pile's parent back and
 * forth, and editor buttons spawn coins until stopped.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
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
    /// <summary>
    /// Read in Start; amount 1 keeps the floor here, 0 moves it to the bottom.
    /// </summary>
    private float coninsColliderStartPosY;
    private float shaking;
    private void Start()
    {
        coninsColliderStartPosY = coinsCollider.localPosition.y;
    }

    /// <summary>
    /// The coins' floor eases to the fill height between the bottom and its start, and the pile
    /// trembles with the shaking.
    /// </summary>
    private void Update()
    {
        var position = coinsCollider.localPosition;
        // Bottom y 0, start y 1 and amount 0.67 give a target of 0.67, approached about a sixth
        // per frame at 60 fps.
        position.y = Mathf.Lerp(position.y, Mathf.Lerp(bottom.localPosition.y, coninsColliderStartPosY, amount), Time.deltaTime * 10f);
        coinsCollider.localPosition = position;
        // Shaking 0 keeps the pile level.
        parent.localRotation = Quaternion.Euler(0f, 0f, Mathf.Sin(Time.time * 40f) * shaking);
    }

    [Button]
    public void GenerateCoins()
    {
        // Twenty coins a second until StopGenerate.
        InvokeRepeating(nameof(DropCoin), 0f, 0.05f);
    }

    [Button]
    public void StopGenerate()
    {
        // Cancels every pending Invoke on this behaviour.
        CancelInvoke();
    }

    /// <summary>
    /// Drops one coin in over the coins' floor.
    /// </summary>
    private void DropCoin()
    {
        // One unit above the floor, inside a 1 by 1 square.
        var position = coinsCollider.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), 1f, UnityEngine.Random.Range(-0.5f, 0.5f));
        coins.Add(Instantiate(coinPrefab, position, UnityEngine.Random.rotation, parent));
    }

    public override void SetFillAmount(float amount)
    {
        this.amount = amount;
    }

    public override void SetShakingAmount(float amount)
    {
        shaking = amount;
    }
}
