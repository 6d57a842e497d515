using System.Collections;
using UnityEngine;
using VelneRen;

public partial class ScreenStartGame : MonoBehaviour, IScreenElement
{
    public void CloseScreen()
    {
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

        // Lights mapLevel + 1 markers 0.25 s apart; from index 10 on, marker 9 is lit again, so at
        // most 10 are ever lit.
        for (int i = 0; i < GameController.Instance.user.mapLevel + 1; i++)
        {
            if (i > 9)
            {
                points[9].gameObject.SetActive(true);
            }
            else
            {
                points[i].gameObject.SetActive(true);
            }

            SFXManager.Instance.Play("CoinFirstLoad");
            yield return Yielders.Get(.25f);
        }
    }
}
