// Stand-in for the editor-only [Button], [ReadOnly] and [MinMaxSlider] the game uses with no using: empty global attributes (global types win over using-imported ones).
using System;

public class ButtonAttribute : Attribute { public ButtonAttribute() { } public ButtonAttribute(string name) { } }
public class ReadOnlyAttribute : Attribute { }
public class MinMaxSliderAttribute : Attribute { public MinMaxSliderAttribute(float min, float max) { } }
