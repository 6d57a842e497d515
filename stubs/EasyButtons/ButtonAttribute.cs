// Stand-in for EasyButtons' inspector button: an empty attribute.
using System;

namespace EasyButtons
{
    public class ButtonAttribute : Attribute { public ButtonAttribute() { } public ButtonAttribute(string name) { } }
}
