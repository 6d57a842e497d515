// Stand-in for TextMesh Pro's text components and assets: the text and its look held as values; SetText formats numbers the way TMP does ({0}, {0:2} = two decimals, {0:00.0} = padded).
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, TopJustified, Left, Center, Right, Justified, BottomLeft, Bottom, BottomRight, BottomJustified, BaselineLeft, Baseline, BaselineRight, MidlineLeft, Midline, MidlineRight, CaplineLeft, Capline, CaplineRight, Flush, CenterGeoAligned }
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
    public enum ColorMode { Single, HorizontalGradient, VerticalGradient, FourCornersGradient }

    [Serializable]
    public struct VertexGradient
    {
        public Color topLeft, topRight, bottomLeft, bottomRight;
        public VertexGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }
        public VertexGradient(Color color0, Color color1, Color color2, Color color3) { topLeft = color0; topRight = color1; bottomLeft = color2; bottomRight = color3; }
    }

    public class TMP_Asset : ScriptableObject { }
    public class TMP_FontAsset : TMP_Asset { public Material material; }

    public class TMP_ColorGradient : ScriptableObject
    {
        public ColorMode colorMode = ColorMode.FourCornersGradient;
        public Color topLeft = Color.white, topRight = Color.white, bottomLeft = Color.white, bottomRight = Color.white;
        public TMP_ColorGradient() { }
        public TMP_ColorGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }
        public TMP_ColorGradient(Color color0, Color color1, Color color2, Color color3) { topLeft = color0; topRight = color1; bottomLeft = color2; bottomRight = color3; }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set { m_text = value ?? ""; SetVerticesDirty(); } }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode { get; set; }
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public Material fontMaterial { get => fontSharedMaterial; set => fontSharedMaterial = value; }
        public bool richText { get; set; } = true;
        public bool enableWordWrapping { get; set; } = true;
        public bool enableVertexGradient { get; set; }
        public VertexGradient colorGradient { get; set; } = new VertexGradient(Color.white);
        public TMP_ColorGradient colorGradientPreset { get; set; }
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
        public float outlineWidth { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public float characterSpacing { get; set; }
        public float wordSpacing { get; set; }
        public float lineSpacing { get; set; }
        public Vector4 margin { get; set; }
        public bool isRightToLeftText { get; set; }
        public bool autoSizeTextContainer { get; set; }

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
        public void SetText(StringBuilder sourceText) => text = sourceText?.ToString();
        public void SetText(char[] sourceText) => text = sourceText == null ? "" : new string(sourceText);
        // Replaces {i} / {i:spec} with the numbers: no spec prints the number as is, one digit "2" means two decimals, "00.0" pads the integer part and sets the decimals; rounding half away from zero.
        public void SetText(string sourceText, params float[] args) => text = Format(sourceText, args);

        private static readonly Regex placeholder = new Regex(@"\{(\d+)(?::([^}]*))?\}");
        internal static string Format(string source, float[] args)
        {
            if (source == null) return "";
            return placeholder.Replace(source, m =>
            {
                int i = int.Parse(m.Groups[1].Value);
                if (i >= args.Length) return m.Value;
                float v = args[i];
                string spec = m.Groups[2].Success ? m.Groups[2].Value : null;
                if (string.IsNullOrEmpty(spec) || float.IsNaN(v) || float.IsInfinity(v) || Math.Abs(v) > 1e27f) return v.ToString(CultureInfo.InvariantCulture);
                int pad = 0, decimals;
                if (Regex.IsMatch(spec, @"^[1-9]$")) decimals = spec[0] - '0';
                else if (Regex.IsMatch(spec, @"^0*(\.0*)?$"))
                {
                    int dot = spec.IndexOf('.');
                    pad = dot < 0 ? spec.Length : dot;
                    decimals = dot < 0 ? 0 : spec.Length - dot - 1;
                }
                else return v.ToString(spec, CultureInfo.InvariantCulture);
                decimal d = Math.Round((decimal)v, decimals, MidpointRounding.AwayFromZero);
                string s = Math.Abs(d).ToString("F" + decimals, CultureInfo.InvariantCulture);
                int intLen = decimals > 0 ? s.IndexOf('.') : s.Length;
                if (intLen < pad) s = new string('0', pad - intLen) + s;
                return (d < 0 ? "-" : "") + s;
            });
        }

        public virtual void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }
        public string GetParsedText() => Regex.Replace(m_text, "<[^>]*>", "");
        // A rough width: characters times half the font size (no font metrics in the stand-in).
        public float preferredWidth => GetParsedText().Length * fontSize * 0.5f;
        public float preferredHeight => fontSize * GetParsedText().Split('\n').Length;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
    }
}
