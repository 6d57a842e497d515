/*
 * Result screen that holds serialized references to the texts, colors, button sprites, money
 * icons, panels, photo elements and like particles of a level-end view, plus per-reward settings
 * in nested AwardPack entries. Show and Hide only switch the whole GameObject on or off, so the
 * screen is visible exactly while it is active.
 */
using System;
using System.Collections;
using DG.Tweening;
using PvZ.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenWinGame : MonoBehaviour, IScreenElement
{
    [SerializeField] private Image background;

    [SerializeField] private RectTransform levelNumberLent;

    [SerializeField] private TMP_Text levelNumberText;

    [Header("Texts")]
    [SerializeField] private TextMeshProUGUI _resultTitle;

    /// <summary>
    /// Set in the Inspector together with _failedColor; nothing in this class assigns either one.
    /// </summary>
    [SerializeField] private Color _completedColor;

    [SerializeField] private Color _failedColor;

    [Header("Buttons")]
    [SerializeField] private Button nextButton;

    [SerializeField] private Sprite _spriteButtonNext;

    [SerializeField] private Sprite _spriteButtonRestart;

    [Header("Icons")]
    [SerializeField] private Image moneyIconPrefab;

    [SerializeField] private RectTransform moneyIconWallet;

    [SerializeField] private RectTransform moneyIconProfit;

    [Header("Panels")]
    [SerializeField] private TMP_Text nicknameText;

    [SerializeField] private TMP_Text commentText;

    [SerializeField] private TMP_Text likesCountText;

    [SerializeField] private TMP_Text profitText;

    [SerializeField] private TMP_Text moneyCountText;

    [SerializeField] private RectTransform instagramPanel;

    [SerializeField] private RectTransform profitPanel;

    [SerializeField] private RawImage photoRawImage;

    [SerializeField] private RectTransform photoFrame;

    [SerializeField] private RectTransform likeButton;

    [SerializeField] private Image flashImage;

    [Header("Customization")]
    [SerializeField] private string[] nicknames;
    /// <summary>
    /// Inspector-edited list of reward settings. The awardPack field below is private with no
    /// SerializeField, so Unity does not save it.
    /// </summary>
    [SerializeField] private AwardPack[] awardPacks;

    [Header("Likes")]
    [SerializeField] private ParticleSystem[] likeParticles;

    /// <summary>
    /// Not serialized, so it stays null at runtime until code assigns an array.
    /// </summary>
    private Image[] moneyIcons;

    private AwardPack awardPack;

    private readonly SequencePool _sequencePool = new SequencePool();

    void Start()
    {
    }

    /// <summary>
    /// The immediately flag is ignored, and deactivating the GameObject also stops any coroutines
    /// Unity is running on this component.
    /// </summary>
    public void Hide(bool immediately)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores immediately too; the first activation is also what lets Start run if the object
    /// began inactive.
    /// </summary>
    public void Show(bool immediately)
    {
        gameObject.SetActive(true);
    }

    private System.Collections.IEnumerator PrepareSnapshot()
    {
        return null;
    }

    private void UpdateWinScreenByComplete(bool isCompleted)
    {
    }

    private System.Collections.IEnumerator ShowCoroutine()
    {
        return null;
    }

    private System.Collections.IEnumerator IncrementLikes(int targetLikes, float duration)
    {
        return null;
    }

    private void SpawnMoneyIcons()
    {
    }

    private void DisplayMoneyIcons()
    {
    }

    private void OnNext()
    {
    }

    private System.Collections.IEnumerator OnNextRoutine()
    {
        return null;
    }

    /// <summary>
    /// Serializable so each awardPacks entry can be edited in the Inspector, while its values stay
    /// private and only some are exposed through read-only properties.
    /// </summary>
    [Serializable]
    private class AwardPack
    {
        [SerializeField] private int starsToReceive;
        [SerializeField] private int minLikesCount;
        [SerializeField] private int maxLikesCount;
        [SerializeField] private int profitCount;
        [SerializeField] private string[] commentsPack;
        [SerializeField] private Texture2D[] emojies;

        public int StarsToReceive => starsToReceive;

        public int ProfitCount => profitCount;

        public Texture2D[] Emojies => emojies;

        /// <summary>
        /// An auto-property is not serialized by Unity, and only code inside AwardPack can set it.
        /// </summary>
        public int LikesCount { get; private set; }

        public void Setup(TMP_Text likesCountText, TMP_Text profitText, TMP_Text commentText)
        {
        }
    }
}
