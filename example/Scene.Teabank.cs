/*
 * Adds the tea bank popup under the UIScreens canvas. It wires the x3 and skip buttons, a photo
 * canvas whose own camera renders into a 500 by 800 texture, a coin spawn point, a light, a day
 * label and a bank prefab. The popup's contrack is the teaBank of the OrderTable in the scene. The
 * popup is registered as TEABANK_SCREEN and starts hidden. A sound and a coin effect are then
 * appended to the GameManager. UIScreens, the OrderTable and the GameManager must all exist
 * already.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class MainSceneBuilder
{
    /// <summary>
    /// The day-end tea bank popup (TEABANK_SCREEN) on the order table's bank: x3 and skip, the photo
    /// taken through its own canvas camera, the bank prefab the coins pour from. Runs after PartScreens.
    /// </summary>
    private static void PartScreensTeabank()
    {
        var screens = Object.FindObjectOfType<UIScreens>();
        var popup = Ui("ScreenTeabankPopup", screens.canvas.gameObject).AddComponent<ScreenTeabankPopup>();
        Inspector.Set(popup, "x3Button", NewButton(popup.gameObject, "X3"));
        Inspector.Set(popup, "skipButton", NewButton(popup.gameObject, "Skip"));
        var photoCanvas = Ui("Photo", popup.gameObject).AddComponent<Canvas>();
        photoCanvas.worldCamera = new GameObject("PhotoCamera").AddComponent<Camera>();
        // The camera draws into a 500 by 800 render texture with a 16-bit depth buffer, the same
        // size as the photo texture below.
        photoCanvas.worldCamera.targetTexture = new RenderTexture(500, 800, 16, RenderTextureFormat.ARGB32);
        var photo = Ui("Image", photoCanvas.gameObject).AddComponent<RawImage>();
        photo.texture = new Texture2D(500, 800, TextureFormat.ARGB32, false);
        Inspector.Set(popup, "rawImage", photo);
        Inspector.Set(popup, "moneySpawnPos", (RectTransform)Ui("MoneySpawn", popup.gameObject).transform);
        Inspector.Set(popup, "light", (RectTransform)Ui("Light", popup.gameObject).transform);
        Inspector.Set(popup, "dayText", Ui("Day", popup.gameObject).AddComponent<TextMeshProUGUI>());
        Inspector.Set(popup, "bank", Engine.BuildAsset(() =>
        {
            var bank = new GameObject("Bank", typeof(Rigidbody2D));
            // The sprite covers the whole 100 by 100 texture, with its pivot at the center.
            bank.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(100, 100, TextureFormat.ARGB32, false), new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            return bank;
        }));
        Inspector.Set(popup, "contrack", Object.FindObjectOfType<OrderTable>().teaBank);
        // This adds to the list PartScreens assigned instead of replacing it.
        screens.compositions.Add(Composition(TypeScreen.TEABANK_SCREEN, popup));
        popup.gameObject.SetActive(false);

        var manager = Object.FindObjectOfType<GameManager>();
        // Unlike PartScreens, this has no fallback for a missing array, so it relies on the sounds
        // array PartScreens set.
        var sounds = new List<AudioClip>(Inspector.Get<AudioClip[]>(manager, "sounds")) { new AudioClip { name = "UICoinDefaultAdd" } };
        Inspector.Set(manager, "sounds", sounds.ToArray());
        // The coin effect is added straight to the list read from the manager, without setting it
        // back.
        Inspector.Get<List<ParticleSystem>>(manager, "particles").Add(Effect("Coin"));
    }
}
