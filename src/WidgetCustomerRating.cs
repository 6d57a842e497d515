/*
 * Reacts to a customer's emotion once an order is rated. ShowEmoji stores a per-level ordered
 * flag, then either adds shine on the crab controller when it has an expression handler, or starts
 * a coroutine that spawns emoji images at the spawn rectangle. Each emoji gets its own move
 * coroutine that drifts it toward a fixed point while scaling, rotating and fading it, plays like
 * particles at a threshold, and destroys it partway through.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WidgetCustomerRating : MonoBehaviour, IScreenElement
{
    [SerializeField] private RectTransform emojiSpawnPosition;
    [SerializeField] private RectTransform emojiIconPrefab;
    [SerializeField] private Texture[] goodEmoji;
    [SerializeField] private Texture[] notBadEmoji;
    [SerializeField] private Texture[] badEmoji;
    [SerializeField] private int emojiSpawnCount = 6;
    [SerializeField] private int _bonusEmojiSpawnCount = 3;
    [SerializeField] private ParticleSystem[] likeParticles;
    [SerializeField] private GameObject confitsPrefab;

    private List<RectTransform> _spawnedEmojis;
    private bool _isTutorial;
    
    private float angle = 0f;
    private bool _isLastEmojiOnLeftSide;

    private float radius = 150f;
    private float yOffset = 25f;
    
    /// <summary>
    /// Hiding also turns off this object's raycaster so the hidden widget takes no clicks; both
    /// methods need a UIHideComponent and a GraphicRaycaster on the same object.
    /// </summary>
    public void Hide(bool immediately)
    {
        GetComponent<UIHideComponent>().Hide(immediately);
        GetComponent<GraphicRaycaster>().enabled = false;
    }

    public void Show(bool immediately)
    {
        GetComponent<UIHideComponent>().Show(immediately);
        GetComponent<GraphicRaycaster>().enabled = true;
    }

    public bool IsTutorial => _isTutorial;

    public void ShowEmoji(Person.EmotionType type)
    {
        // dislike and lowRating count as tutorial; only the bonus level gets the bonus emoji count
        // and pattern.
        _isTutorial = type == Person.EmotionType.dislike ||
                      type == Person.EmotionType.lowRating;

        var level = GameManager.Instance.CurrentLevelData;
        PlayerPrefs.SetInt($"{level.name}_{level.currentLevel}_isOrdered", 1);

        bool isAddShineReward = type == Person.EmotionType.happy ||
                                type == Person.EmotionType.lowRating ||
                                type == Person.EmotionType.delighted ||
                                type == Person.EmotionType.bonusLevel ||
                                type == Person.EmotionType.madmanLevel;
        // With an expression handler present, no emojis spawn and only the reward emotions add 100
        // shine; without one, emojis spawn for every emotion, rewarded or not.
        if (CrabController.Instance.ExpressionHandler != null)
        {
            if (isAddShineReward)
                CrabController.Instance.UpdateShine(100);
            
        }
        else
        {
            StartCoroutine(SpawningEmojis(type, type == Person.EmotionType.bonusLevel));
        }
    }

    private IEnumerator SpawningEmojis(Person.EmotionType type, bool bonusLevel)
    {
        _spawnedEmojis = new List<RectTransform>(bonusLevel ? emojiSpawnCount + _bonusEmojiSpawnCount : emojiSpawnCount);
        // With the default count of 6 this is 4, so bonus emojis start within 4 units above or
        // below the rectangle's half height.
        var yDeviation = 2f * (emojiSpawnCount / 3f);

        // The bound is inclusive, so the defaults spawn 7 emojis, or 10 on the bonus level.
        for (int i = 0; i <= (bonusLevel ? emojiSpawnCount + _bonusEmojiSpawnCount : emojiSpawnCount); i++)
        {
            float xPos = 0f;
            float yPos = 0f;

            switch (bonusLevel ? Person.EmotionType.bonusLevel : type)
            {
                case Person.EmotionType.bonusLevel:
                    yPos = emojiSpawnPosition.sizeDelta.y / 2 + Random.Range(-yDeviation, yDeviation);
                    // On the bonus level emojis cycle left edge, centre, right edge: for i % 3 ==
                    // 1 no case matches and x stays 0.
                    switch (i % 3)
                    {
                        case 0:
                            xPos = -emojiSpawnPosition.sizeDelta.x / 2;
                            break;
                        
                        case 2:
                            xPos = emojiSpawnPosition.sizeDelta.x / 2;
                            break;
                    }
                    break;
                    
                default:
                    var xRadius = emojiSpawnPosition.sizeDelta.x / 2f;
                    var yRadius = emojiSpawnPosition.sizeDelta.y / 2f;

                    var xOffset = Random.Range(-100f, 100f);
                    var yOffset = 0f;
                    
                    // Others start at the top, half the width plus or minus up to 100 from the
                    // centre, on a randomly chosen side.
                    xPos = (xRadius + xOffset) * (Random.Range(0, 2) * 2 - 1) * -1;
                    yPos = yRadius + yOffset;
                    break;
            }

            var emoji = Instantiate(emojiIconPrefab, emojiSpawnPosition);
            var emojiImage = emoji.GetComponent<RawImage>();

            // Each middle emoji of three becomes delighted and draws from goodEmoji; the others
            // become happy and draw from notBadEmoji.
            if (bonusLevel)
                type = i % 3 == 1 ? Person.EmotionType.delighted : Person.EmotionType.happy;
            
            switch (type)
            {
                case Person.EmotionType.delighted:
                    emojiImage.texture = goodEmoji[Random.Range(0, goodEmoji.Length)];
                    break;
                
                case Person.EmotionType.happy:
                    emojiImage.texture = notBadEmoji[Random.Range(0, notBadEmoji.Length)];
                    break;
                        
                case Person.EmotionType.bonusLevel:
                    if(i % 3 == 1)
                        emojiImage.texture = goodEmoji[Random.Range(0, goodEmoji.Length)];
                    else
                        emojiImage.texture = notBadEmoji[Random.Range(0, notBadEmoji.Length)];
                    break;
                
                // Any other emotion, such as dislike, lowRating or madmanLevel, draws from
                // badEmoji; each array must be non-empty or the index fails.
                default:
                    emojiImage.texture = badEmoji[Random.Range(0, badEmoji.Length)];
                    break;
            }
            
            emoji.anchoredPosition = new Vector3(xPos, yPos);
            _spawnedEmojis.Add(emoji);

            var durationMove = 3;
            // Integer Random.Range excludes its top, so each emoji moves for 3, 4 or 5 seconds.
            StartCoroutine(EmojiMoveCoroutine(emoji, durationMove + Random.Range(0, 3), bonusLevel));

            var defaultDelay = 0.05f;
            // type was reassigned above, so the bonus delay goes by the flag.
            yield return new WaitForSeconds(bonusLevel ? 0.1f : (defaultDelay + Random.Range(0, defaultDelay)));
        }

        if (confitsPrefab != null)
        {
            var confitsGameObject = Instantiate(confitsPrefab, transform);
            var confits = confitsGameObject.GetComponent<WidgetConfits>();
            // An object named ImageCharacterOrder must exist in the scene, since Find returns null
            // otherwise and GetComponent on it throws.
            confits.PlayParticles(GameObject.Find("ImageCharacterOrder").GetComponent<Image>());
        }

        // Move coroutines remove emojis as they destroy them, so this list holds only live ones;
        // the loop does not yield, so none is removed during it.
        foreach (var emoji in _spawnedEmojis)
        {
            // After the longest move (3 + 2 s), so each emoji is left to its move coroutine, which
            // destroys it at 80 % of its move.
            Destroy(emoji.gameObject, 5f);
        }
    }

    private IEnumerator EmojiMoveCoroutine(RectTransform emoji, float durationMove, bool isBonusLevel)
    {
        // Outside the bonus level and while the curtain is hidden, an emoji within 1 unit of
        // centre at or below y 530 stops early; any emoji reaching y 495 stops too. Kill stops
        // tweens targeting this RectTransform, while the colour fade on the RawImage keeps going.
        emoji.DOAnchorPos3D(new Vector3(0, -190f, 0), durationMove).SetEase(Ease.OutCirc).OnUpdate(() =>
        {
            var position = emoji.anchoredPosition;
            if (!CurtainManager.Instance.gameObject.activeInHierarchy &&
                !isBonusLevel)
            {
                if (Mathf.Abs(position.x) <= 1 &&
                    position.y <= 530)
                {
                    PlayParticles();
                    DOTween.Kill(emoji);
                }
            }

            if (position.y <= 495)
            {
                PlayParticles();
                DOTween.Kill(emoji);
            }
        });

        // Successive emojis drift toward x = 150 and x = -150 in turn, since the shared flag flips
        // after each one.
        emoji.DOAnchorPos3DX(_isLastEmojiOnLeftSide ? radius : -radius, durationMove).SetEase(Ease.Linear);
        _isLastEmojiOnLeftSide = !_isLastEmojiOnLeftSide;
        
        // Scale grows to between 1 and 3, and the same factor sets the spin at 180 degrees per
        // unit, so a factor of 2 turns it 360.
        float scaleFactor = Random.Range(1f, 3f);
        emoji.DOScale(scaleFactor, durationMove).SetEase(Ease.Linear).OnUpdate((() =>
        {
            if (emoji == null)
            {
                DOTween.Kill(emoji);
                return;
            }
        }));
        
        emoji.DORotate(new Vector3(0, 0, isBonusLevel ? (180f * scaleFactor) : (angle + 180f * scaleFactor)), durationMove).OnUpdate((() =>
        {
            if (emoji == null)
            {
                DOTween.Kill(emoji);
                return;
            }
        }));
        angle = -angle;
        
        var image = emoji.GetComponent<RawImage>();
        Color endColor = new Color(image.color.r, image.color.g, image.color.b, 0);
        image.DOColor(endColor, durationMove).OnUpdate((() =>
        {
            if (emoji == null)
                return;
        }));
        
        float fadeTime = durationMove * 0.8f;
        yield return new WaitForSeconds(fadeTime);
        _spawnedEmojis.Remove(emoji);
        Destroy(emoji.gameObject);
        
        yield return null;
    }

    private void PlayParticles()
    {
        // Each particle system plays independently with even odds, since Random.Range(0, 2)
        // returns 0 or 1.
        foreach (var likeParticle in likeParticles)
        {
            if (Random.Range(0, 2) == 1)
            {
                likeParticle.Play();
            }
        }
    }
}
