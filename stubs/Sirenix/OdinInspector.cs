// Stand-in for Sirenix Odin Inspector's attributes and serialized bases: empty editor markers; the bases are plain MonoBehaviour / ScriptableObject.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    /// <summary>
    /// Empty attributes that only mark members; SerializedMonoBehaviour and
    /// SerializedScriptableObject add no Odin serialization beyond Unity's own.
    /// </summary>
    public class ButtonAttribute : Attribute { public ButtonAttribute() { } }
    public class ShowInInspectorAttribute : Attribute { }
    public class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition) { } public ShowIfAttribute(string condition, object value) { } }
    public class EnableIfAttribute : Attribute { public EnableIfAttribute(string condition) { } }
    public class RequiredAttribute : Attribute { }
    public class HideLabelAttribute : Attribute { }
    public class TableListAttribute : Attribute { }
    public class InlineEditorAttribute : Attribute { }
    public class PropertyOrderAttribute : Attribute { public PropertyOrderAttribute(float order) { } }
    public class LabelTextAttribute : Attribute { public LabelTextAttribute(string text) { } }
    public class GUIColorAttribute : Attribute { public GUIColorAttribute(float r, float g, float b, float a = 1f) { } }
    public class HorizontalGroupAttribute : Attribute { public float LabelWidth; public HorizontalGroupAttribute() { } }
    public class ListDrawerSettingsAttribute : Attribute { public bool ShowFoldout; }

    public abstract class SerializedMonoBehaviour : MonoBehaviour { }
    public abstract class SerializedScriptableObject : ScriptableObject { }
}
