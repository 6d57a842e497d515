using UnityEngine;

namespace Simple.Screen
{
    /// <summary>
    /// One state of a RectTransform: its scale, its anchor and its position from the anchor.
    /// </summary>
    public class AnimationSetting
    {
        public Vector3 Scale = Vector3.one;
        public Vector2 Anchor = new Vector2(0.5f, 0.5f);
        public Vector2 AnchorPosition;
    }
}
