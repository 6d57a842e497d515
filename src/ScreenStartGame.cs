/*
 * On prepare, lights one point marker per level reached, with a sound for each, 0.25 s apart after
 * a 1.5 s delay.
 */
using System.Collections;
using UnityEngine;
using VelneRen;

public partial class ScreenStartGame : MonoBehaviour, IScreenElement
{
    [SerializeField] private RectTransform[] points;

    public void CloseScreen()
    {
        // Stops the marker coroutine so that no further points light after closing.
        StopAllCoroutines();
        UIScreens.Instance.HideCurrentScreen();
    }

    void IScreenElement.Prepare()
    {
        StartCoroutine(EffectCoin());
    }

    IEnumerator EffectCoin()
    {
        yield return new WaitForSeconds(1.5f);

        // Runs level + 1 times; past index 9 it keeps reactivating points[9], so level 12 plays 13
        // sounds but lights at most 10 markers.
        for (int i = 0; i < PlayerData.Instance.level + 1; i++)
        {
            if (i > 9)
            {
                points[9].gameObject.SetActive(true);
            }
            else
            {
                points[i].gameObject.SetActive(true);
            }

            GameManager.Instance.PlaySound("CoinFirstLoad");
            yield return Yielders.Get(.25f);
        }
    }
}
