/*
 * Runs a popup that shows the current day and a bank object the player empties. On each Show, the
 * popup removes any previous bank and sets the day text. It also captures a 500 by 800 render
 * texture, then rotates the light for 4 s and spawns the bank when that rotation completes.
 * CreateBank copies the captured pixels into the bank sprite. The x3 button requests a rewarded
 * video and pours coins, and RewardedBankWin restores the buttons if no reward comes. Both buttons
 * end in Skip, which starts the level, shrinks and destroys the bank, resets the light, hides the
 * popup and calls HandleOutOfDay.
 */
using System.Collections;
using DG.Tweening;
using SaveSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenTeabankPopup : MonoBehaviour, IScreenElement
{
    [SerializeField]
    private CustomButton x3Button;

    [SerializeField]
    private CustomButton skipButton;

    [SerializeField]
    private RawImage rawImage;
        
    [SerializeField]
    private RectTransform moneySpawnPos;

    [SerializeField]
    private RectTransform light;

    [SerializeField]
    private GameObject bank;

    [SerializeField]
    private TMP_Text dayText;
    
    /// <summary>
    /// Filled by SetBankImage on every Show and read by CreateBank after the light's rotation
    /// completes.
    /// </summary>
    private RenderTexture photoTexture;
    /// <summary>
    /// Destroyed at the end of Skip, or at the next Show if it still exists.
    /// </summary>
    private GameObject bankInstance;

    private void Awake()
    {
        x3Button.Click(OnX3Click);
        skipButton.Click(OnSkipClick);
    }

    public void Hide(bool immediately)
    {
        gameObject.SetActive(false);
    }

    public void Show(bool immediately)
    {
        if(bankInstance)
            Destroy(bankInstance);

        // OnStepComplete runs CreateBank once the 4-second turn to -180 degrees finishes.
        light.DORotate(new Vector3(0, 0, -180), 4).OnStepComplete(CreateBank);
        
        gameObject.SetActive(true);
        // The day text and the photo are set on each showing, so a reopen shows the current day.
        dayText.text = $"DAY {PlayerData.Instance.DaysPlayed}!";
        SetBankImage();
    }

    private void OnX3Click()
    {
        StartCoroutine(CollectMoney());
        // RewardedBankWin removes this handler itself, and OnDisable removes it as well.
        AdsController.OnRewardedClosed += RewardedBankWin;
        
    }

    private IEnumerator CollectMoney()
    {
        // The callback passes 3 when the video was rewarded and 1 otherwise.
        AdsController.Instance.ShowRewardVideo("teabank", "", rewarded => contrack.ClearBank(rewarded ? 3 : 1));
        
        x3Button.Activate(false);
        skipButton.Activate(false);
        // The buttons are disabled while coins pour out so they cannot be pressed again
        // mid-sequence. The bank exists only once the light's rotation has completed.
        if (bankInstance)
            bankInstance.GetComponent<Rigidbody2D>().AddTorque(15.0f, ForceMode2D.Impulse);

        const float coinDuration = 1f;
        const float coinRate = 0.1f;
        // 1 / 0.1 gives 10 coins, spaced 0.1 s apart; the pitch rises 0.02 per coin, from 0.7 to
        // 0.88.
        const int coinCount = (int) (coinDuration / coinRate);

        for (int i = 0; i < coinCount; i++)
        {
            GameManager.Instance.Particle("Coin", false, moneySpawnPos.transform.position);
            GameManager.Instance.PlaySound("UICoinDefaultAdd", 0.7f + i * 0.02f);
            yield return new WaitForSeconds(coinRate);
        }
        yield return new WaitForSeconds(2f);
        
        OnSkipClick();
    }

    private void OnSkipClick()
    {
        // The level starts before the shrink runs, so the shrink plays alongside it.
        Runtime.Instance.StartLevel();
        StartCoroutine(Skip());
    }

    private IEnumerator Skip()
    {
        // Ten steps of 0.1 take 1.0 off each axis in total. For example, a scale of 1.35 ends at
        // 0.35 before Destroy.
        for (int i = 0; i < 10; i++)
        {
            if (bankInstance)
                bankInstance.transform.localScale -= new Vector3(0.1f,0.1f,0.1f);
            yield return new WaitForSeconds(0.01f);
        }
        
        Destroy(bankInstance);
        light.DORotate(new Vector3(0, 0, 0), 2f);
        gameObject.SetActive(false);
        // This runs only after the popup has been deactivated.
        PlayerData.Instance.HandleOutOfDay();
    }

    private void SetBankImage()
    {
        photoTexture = Photos(500, 800);
    }

    private RenderTexture Photos(int widht, int height)
    {
        // The texture is ARGB32 with a 16-bit depth buffer.
        RenderTexture rt = new RenderTexture(widht, height, 16, RenderTextureFormat.ARGB32);
        var rect = new Rect(0, 0, widht, height);

        RenderTexture.active = rt;
        rawImage.texture.wrapMode = TextureWrapMode.Repeat;
        rawImage.texture = null;
            
        var pos = rawImage.rectTransform.position;
        // The image is moved to (0, 0, 1) for the canvas update and is put back once
        // ForceUpdateCanvases has run.
        rawImage.rectTransform.position = new Vector3(0, 0, 1);
            
        var comandbuffer = new UnityEngine.Rendering.CommandBuffer();
            
        comandbuffer.SetRenderTarget(rt);
        // The colour and depth are cleared to transparent before anything is copied in.
        comandbuffer.ClearRenderTarget(true, true, Color.clear);
        Graphics.ExecuteCommandBuffer(comandbuffer);
            
        rawImage.canvasRenderer.SetTexture(null);
        rawImage.canvasRenderer.SetTexture(rt);
        rawImage.color = new Color(255, 255, 255, 1);
        rawImage.texture = rt;
            
        Canvas.ForceUpdateCanvases();
        rawImage.rectTransform.position = pos;
        // Copies the canvas camera's target texture into rt, then clears both render-target
        // bindings.
        Graphics.Blit(rawImage.canvas.worldCamera.targetTexture, rt);
        Graphics.SetRenderTarget(null);
            
        RenderTexture.active = null;
        return rt;
    }

    private void OnDisable()
    {
        AdsController.OnRewardedClosed -= RewardedBankWin;
    }

    private void CreateBank()
    {
        bankInstance = Instantiate(bank, moneySpawnPos.transform.position, Quaternion.identity,
            moneySpawnPos.transform.parent);
        bankInstance.transform.localScale *= 1.35f;

        var bankSprite = bankInstance.GetComponent<SpriteRenderer>().sprite;
        // ReadPixels reads from the active render texture, so photoTexture is made active first,
        // and Apply uploads the pixels.
        var photo = new Texture2D(photoTexture.width, photoTexture.height, TextureFormat.ARGB32, false);
        RenderTexture.active = photoTexture;
        photo.ReadPixels(new Rect(0, 0, photoTexture.width, photoTexture.height), 0, 0);
        photo.Apply();
        RenderTexture.active = null;
        // LoadImage replaces the sprite texture's contents and size with the PNG. That is why the
        // new sprite spans the whole texture, centred, at 100 pixels per unit.
        bankSprite.texture.LoadImage(photo.EncodeToPNG());

        bankInstance.GetComponent<SpriteRenderer>().sprite = 
            Sprite.Create(bankSprite.texture,
            new Rect(0, 0, bankSprite.texture.width, bankSprite.texture.height),
            new Vector2(0.5f, 0.5f), 100);

    }

    private void RewardedBankWin(bool rewarded)
    {
        // Sleep stops the bank's rigidbody after the torque impulse.
        if (!rewarded)
        {
            x3Button.Activate(true);
            skipButton.Activate(true);
            if (bankInstance)
                bankInstance.GetComponent<Rigidbody2D>().Sleep();
            // The pouring and the exit stop too, so the player chooses again.
            StopAllCoroutines();
        }

        AdsController.OnRewardedClosed -= RewardedBankWin;
    }
}
