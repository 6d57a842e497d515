/*
 * Configures one road map sheet from its type by choosing a sheet sprite, an icon sprite and an
 * overlay image. Gift sheets also start two endless coroutines that spin and pulse a light behind
 * the sheet, and these run for as long as the object stays active. A flare coroutine plays a
 * one-second burst, then parks the flare off screen and resets it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RoadmapElement : MonoBehaviour
{
    [SerializeField] private Image orderSheetImage;
    [SerializeField] private Image orderIconImage;
    [SerializeField] private Image sheetEntroptionImage;
    [SerializeField] private RectTransform flare;
    [SerializeField] private RectTransform light;

    [Space]
    [Header("Order sheet Sprites")]
    [SerializeField] private Sprite defaultSheetSprite;
    [SerializeField] private Sprite giftSheetSprite;
    [SerializeField] private Sprite plateGiftSheetSprite;
    [SerializeField] private Sprite bonusSheetSprite;
    [SerializeField] private Sprite giftSheetEntroptionSprite;

    [Header("Icon Sprites")]
    [SerializeField] private Sprite defaultIconSprite;
    [SerializeField] private Sprite passedIconSprite;
    [SerializeField] private Sprite giftIconSprite;
    [SerializeField] private Sprite bonusIconSprite;

    [SerializeField] private Image fx;


    public Image FX => fx;

    public Image GetIconImage()
    {
        return orderIconImage;
    }

    public void SetOrder(SheetType sheetType, Sprite bonusSprite = null, SheetColor color = SheetColor.Pink)
    {
        Sprite iconToSet;
        switch (sheetType)
        {
            case SheetType.DEFAULT:
                // A bonus sprite turns a default sheet into a clickable one by adding a Button
                // component at run time.
                if (bonusSprite != null)
                {
                    orderSheetImage.sprite = defaultSheetSprite;
                    iconToSet = bonusSprite;
                    gameObject.AddComponent<Button>();
                }
                else
                {
                    orderSheetImage.sprite = defaultSheetSprite;
                    iconToSet = defaultIconSprite;
                }
                break;
            case SheetType.PASSED:
                orderSheetImage.sprite = defaultSheetSprite;
                iconToSet = passedIconSprite;
                // Passed sheets hide the overlay image entirely.
                sheetEntroptionImage.enabled = false;
                break;
            case SheetType.GIFT:
                // Any colour other than Pink uses the plate gift sprite.
                orderSheetImage.sprite = color == SheetColor.Pink ? giftSheetSprite : plateGiftSheetSprite;
                iconToSet = giftIconSprite;
                break;
            case SheetType.BONUS:
                orderSheetImage.sprite = bonusSheetSprite;
                iconToSet = bonusIconSprite;
                // Bonus sheets reuse the gift overlay sprite for their overlay.
                sheetEntroptionImage.sprite = giftSheetEntroptionSprite;
                break;
            // Reached only by enum values cast from integers outside the four declared types.
            default:
                orderSheetImage.sprite = defaultSheetSprite;
                iconToSet = defaultIconSprite;
                break;
        }
        orderIconImage.sprite = iconToSet;

        if (sheetType == SheetType.GIFT)
        {
            StartCoroutine(LightRotationCoroutine());
            StartCoroutine(LightPulseCoroutine());
        }
    }

    public enum SheetType
    {
        DEFAULT,
        PASSED,
        GIFT,
        BONUS
    }

    public enum SheetColor
    {
        Pink,
        Blue
    }

    /// <summary>
    /// Both tweens run for animationTime, so waiting the same span lets the reset happen just as
    /// the burst ends.
    /// </summary>
    private IEnumerator FlareCoroutine()
    {
        flare.transform.localRotation = Quaternion.Euler(0, 0, 0);
        flare.localScale = new Vector3(0.4f, 0.4f, 0.4f);

        float animationTime = 1.0f; // Длительность анимации

        flare.DOScale(Vector3.one, animationTime);
        flare.DOLocalRotate(new Vector3(0f, 0f, 360f), animationTime, RotateMode.FastBeyond360).SetEase(Ease.Linear);

        yield return new WaitForSeconds(animationTime);

        // Убираем flare за пределы экрана и сбрасываем его поворот и масштаб
        flare.position = new Vector3(9999, 0, 9999);
        flare.localRotation = Quaternion.Euler(0, 0, 0);
        flare.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    private IEnumerator LightRotationCoroutine()
    {
        float timer = 0;
        while (true)
        {
            // Rotates about negative z at 20 degrees per second. After four seconds of turning
            // (about 80 degrees) it holds still for four seconds, then starts counting again.
            light.Rotate(Vector3.back * Time.deltaTime * 20f);
            timer += Time.deltaTime;

            if (timer >= 4f)
            {
                yield return new WaitForSeconds(4f);
                timer = 0;
            }

            yield return null;
        }
    }

    private IEnumerator LightPulseCoroutine()
    {
        // Captured once so each cycle returns to the same size instead of compounding the 1.2
        // factor.
        Vector3 originalScale = light.localScale;
        while (true)
        {
            light.DOScale(originalScale * 1.2f, 1f);
            // Each wait matches its tween, giving a steady two-second grow-and-shrink cycle.
            yield return new WaitForSeconds(1f);
            light.DOScale(originalScale, 1f);
            yield return new WaitForSeconds(1f);
        }
    }
}
