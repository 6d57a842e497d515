/*
 * Shows a money amount on a button. Once shown, it runs a loop that resets the button's scale and
 * raises the coin-collect event every second until hidden.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CollectButton : CustomButton
{
    [SerializeField] 
    private TMP_Text moneyCount;

    private bool _isInteractible;

    private Coroutine pulseCoroutine;
    private Coroutine animationCoroutine;
    public bool IsInteractible { get => _isInteractible; set => _isInteractible = value; }

    public void SetMoneyCount(float count) =>
        moneyCount.text = "$" + Format.Number(count);
    
    public void Show()
    {
        // Stops any running loops first, so repeated Show calls leave one pulse running.
        if(animationCoroutine != null)
            StopCoroutine(this.animationCoroutine);
        if(pulseCoroutine != null)
            StopCoroutine(this.pulseCoroutine);
        
        pulseCoroutine = StartCoroutine(Pulse());
    }

    public void Hide()
    {
        if(pulseCoroutine != null)
            StopCoroutine(this.pulseCoroutine);
    }

    IEnumerator Pulse()
    {
        while (true)
        {
            transform.localScale = Vector3.one;

            // Waits in scaled game time, so a zero time scale pauses the loop.
            yield return new WaitForSeconds(1);
            
            Events.OnCoinsCollectButtonClick();
        }
    }
}
