/*
 * Shows and hides a plain HUD panel by toggling its GameObject after stopping any running
 * coroutines; the animated show path starts a coroutine that only waits one frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScreenPour : MonoBehaviour, IScreenElement
{
    [SerializeField] private Image holdtoPour;
    [SerializeField] private GameObject finger;
    [SerializeField] private GameObject Circle;
    [SerializeField] private CustomButton nextButton;
    public CustomButton NextButton => nextButton;

    public void Show(bool immediately)
    {

        StopAllCoroutines();
        this.gameObject.SetActive(true);
        if (!immediately)
        {
            StartCoroutine(ShowScreenC());
        }
    }
    public void Hide(bool immediately)
    {
        StopAllCoroutines();
        gameObject.SetActive(false);


    }
    private IEnumerator ShowScreenC()
    {
        yield return null;
    }
}
