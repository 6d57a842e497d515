using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a tutorial on the UI: shows its sprite and description and locks the buttons until the
/// player has pressed the screen the given number of times.
/// </summary>
public class SpriteSlotsUIMachine : MonoBehaviour
{
    public static SpriteSlotsUIMachine instance;

    public GameObject platesTutorial;
    public GameObject lockButton;

    [SerializeField] private float completeDelay = 0.3f;

    private void Awake()
    {
        instance = this;
    }

    public IEnumerator DoAction(GameObject tutorial, GameObject hideOnComplete, GameObject buttonLock, Text description,
        int count, Action OnCompleteDelayedCall)
    {
        tutorial.SetActive(true);
        buttonLock.SetActive(true);
        description.gameObject.SetActive(true);
        for (int i = 0; i < count; i++)
        {
            yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
            yield return null;
        }
        hideOnComplete.SetActive(false);
        buttonLock.SetActive(false);
        description.gameObject.SetActive(false);
        yield return new WaitForSeconds(completeDelay);
        OnCompleteDelayedCall?.Invoke();
    }
}
