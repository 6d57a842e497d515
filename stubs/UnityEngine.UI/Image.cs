// Stand-in for Unity UI's Image, RawImage and Text: the values a renderer would draw (sprite, fill, texture, text), held for the game and the tests.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft }
}

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Filled = 3 }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set { m_Sprite = value; SetAllDirty(); } }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
        private Sprite m_OverrideSprite;
        public Type type { get; set; } = Type.Simple;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public float pixelsPerUnitMultiplier { get; set; } = 1f;

        // Sizes the rectangle to the sprite's pixel rect (when the sprite stand-in has one).
        public override void SetNativeSize()
        {
            Vector2 size = UIUtil.NativeSize(overrideSprite);
            if (size != Vector2.zero) rectTransform.sizeDelta = size / pixelsPerUnitMultiplier;
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        public Texture texture { get => m_Texture; set { m_Texture = value; SetAllDirty(); } }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public override void SetNativeSize()
        {
            Vector2 size = UIUtil.NativeSize(m_Texture);
            if (size != Vector2.zero) rectTransform.sizeDelta = new Vector2(size.x * uvRect.width, size.y * uvRect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get => m_Text; set { m_Text = value ?? ""; SetVerticesDirty(); } }
    }
}
