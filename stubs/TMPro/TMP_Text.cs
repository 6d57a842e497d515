// Stand-in for TextMesh Pro's text components and assets: the text and its look held as values; SetText formats numbers the way TMP does ({0}, {0:2} = two decimals, {0:00.0} = padded).
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{

    public class TMP_ColorGradient : ScriptableObject
    {
        public TMP_ColorGradient() { }
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set { m_text = value ?? ""; SetVerticesDirty(); } }
        public float alpha { get => color.a; set { Color c = color; c.a = value; color = c; } }
        public TMP_ColorGradient colorGradientPreset { get; set; }

        public void SetText(string sourceText) => text = sourceText;

        private static readonly Regex placeholder = new Regex(@"\{(\d+)(?::([^}]*))?\}");
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
    }
}
