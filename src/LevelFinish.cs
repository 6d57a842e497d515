/*
 * Ends a level. It reads the star result, plays the matching rank sound and closes the level and
 * star progress. When rate-us is enabled it waits 0.7 s, then marks the rate widget shown for two
 * or more stars, or else drops and hides the customer and disposes the stack and cake. Finally it
 * moves the customer vision camera to the world origin and opens the win screen.
 */
using System.Collections;
using DG.Tweening;
using NewSoundSystem;
using UnityEngine;

public class LevelFinish : MonoBehaviour
{
    public void Finish()
    {
        StartCoroutine(FinishCoroutine());
    }

    public IEnumerator FinishCoroutine()
    {
        GameData gameData = GameManager.Instance.GameData;
        int yum = (int)LevelController.Instance.CurrentLevel.GetResultStars();
        Debug.Log("result 1 -> " + yum);

        SoundEvents.PlayRankYum(yum);

        gameData.level.Finish();
        gameData.starColect.Finish();
        gameData.level.PitchUp();

        // The rate-us branch uses this second read, taken after the level and star progress are
        // finished.
        int winStars = (int)LevelController.Instance.CurrentLevel.GetResultStars();
        Debug.Log("result 2 -> " + winStars);

        //rate us
        if(ConfigHelper.Instance.EnableRateUs)
        {
            yield return new WaitForSeconds(0.7f);

            if(winStars >= 2)
            {
                SoundManager.Instance.PlaySoundFromPool("uq_RateBlock_Anim");
                ProgressUI progressUI = ControllerHelper.Instance.ProgressUI;
                progressUI.RateUsUI.GetComponentInChildren<WidgetRateUs>(true).SetShowed();
            }
            else
            {
                // Waits for a 0.1 s drop of the body to y -3 before hiding it, and disposes the
                // stack and cake only when a CakeController exists in the scene.
                yield return CustomerController.Instance.Body.transform.DOMoveY(-3f, 0.1f).WaitForCompletion();
                CustomerController.Instance.Body.gameObject.SetActive(false);
                CakeController cake = FindObjectOfType<CakeController>();
                if (cake != null)
                {
                    CustomerController.Instance.Stack.Dispose();
                    cake.Dispose();
                    
                }
            }
        }

        // All three axes are zeroed, so the camera lands on the world origin wherever it was.
        Vector3 newCleanPivot = GameManager.Instance.customerControllerVisionCamera.transform.position;
        newCleanPivot.x = 0;
        newCleanPivot.z = 0;
        newCleanPivot.y = 0;
        GameManager.Instance.customerControllerVisionCamera.transform.position = newCleanPivot;
        Debug.Log($"sad -> {GameManager.Instance.customerControllerVisionCamera.transform.position}  {CustomerController.Instance.transform.localPosition}", gameObject);
        // The level-end screen shows the result and pays its reward into the player's money.
        UIScreens.Instance.GoToScreen(TypeScreen.WIN_GAME);
    }

    /// <summary>
    /// The tea bank pays out three times for a rewarded video watched to the end, else once.
    /// </summary>
    public void ShowRewardedVideoTeabank()
    {
        AdsController.Instance.ShowRewardVideo("teabank", "", rewarded => GameCycle.Instance.ActiveOrderTable.teaBank.ClearBank(rewarded ? 3 : 1));
    }

    /// <summary>
    /// The chest's present is upgraded for a rewarded video watched to the end.
    /// </summary>
    public void ShowRewardedVideoPresent()
    {
        AdsController.Instance.ShowRewardVideo("present", "", rewarded => Chest.Instance.ExitFromChest(rewarded));
    }
}
