// Stand-in for Unity UI's layout (LayoutElement, Horizontal/Vertical/Grid LayoutGroup, ContentSizeFitter, LayoutRebuilder), masks and mesh effects: groups place their children's RectTransforms each frame; masks and effects hold values.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1f;
        public float minHeight { get; set; } = -1f;
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
        public float flexibleWidth { get; set; } = -1f;
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public abstract class LayoutGroup : UIBehaviour
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; } = TextAnchor.UpperLeft;
        public RectTransform rectTransform => (RectTransform)transform;

        protected List<RectTransform> rectChildren => transform.Cast<Transform>().OfType<RectTransform>()
            .Where(c => c.gameObject.activeInHierarchy && !(c.GetComponent<LayoutElement>() is LayoutElement e && e.isActiveAndEnabled && e.ignoreLayout)).ToList();

        protected float Fraction(int axis) => axis == 0 ? (int)childAlignment % 3 * 0.5f : (int)childAlignment / 3 * 0.5f;

        protected static float Preferred(RectTransform child, int axis)
        {
            var e = child.GetComponent<LayoutElement>();
            float p = e == null || !e.isActiveAndEnabled ? -1f : axis == 0 ? e.preferredWidth : e.preferredHeight;
            float m = e == null || !e.isActiveAndEnabled ? -1f : axis == 0 ? e.minWidth : e.minHeight;
            // Without an active LayoutElement, the child's current sizeDelta counts as its
            // preferred size here; Unity instead asks each ILayoutElement on the child, such as
            // Image or Text.
            return p >= 0f ? Mathf.Max(p, m) : m >= 0f ? m : child.sizeDelta[axis];
        }

        // Puts a child's rectangle at [pos, pos + size] along the axis, measured from the group's left (x) or top (y) edge.
        protected void Place(RectTransform child, int axis, float pos, float size, bool setSize)
        {
            if (setSize) { Vector2 s = child.sizeDelta; s[axis] = size; child.sizeDelta = s; }
            Rect r = rectTransform.rect;
            Vector3 p = child.localPosition;
            if (axis == 0) p.x = r.xMin + pos + size * child.pivot.x;
            else p.y = r.yMax - pos - size * (1f - child.pivot.y);
            child.localPosition = p;
        }

        // Places the children now; returns the size the group would like (children plus padding and spacing).
        public abstract Vector2 SetLayout();

        /// <summary>
        /// Layout is recomputed on every LateUpdate in this stub, whereas Unity rebuilds only
        /// layouts that were marked dirty, during the canvas update before rendering.
        /// </summary>
        private void LateUpdate() => LayoutRebuilder.Rebuild(rectTransform);
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool reverseArrangement { get; set; }
        protected abstract int mainAxis { get; }

        public override Vector2 SetLayout()
        {
            var children = rectChildren;
            if (reverseArrangement) children.Reverse();
            Vector2 inner = rectTransform.rect.size - new Vector2(padding.horizontal, padding.vertical);
            Vector2 wanted = new Vector2(padding.horizontal, padding.vertical);
            int main = mainAxis, cross = 1 - main;
            bool[] control = { childControlWidth, childControlHeight }, expand = { childForceExpandWidth, childForceExpandHeight };
            float[] lead = { padding.left, padding.top };
            var sizes = children.Select(c => control[main] ? Preferred(c, main) : c.sizeDelta[main]).ToList();
            float total = sizes.Sum() + spacing * Math.Max(0, children.Count - 1);
            wanted[main] += total;
            wanted[cross] += children.Count == 0 ? 0f : children.Max(c => Preferred(c, cross));
            float extra = inner[main] - total;
            // Spare room goes to the children in equal shares here, and only when the group
            // controls their size; Unity divides it by each child's flexible size, which
            // childForceExpand raises to at least 1.
            if (control[main] && expand[main] && extra > 0f && children.Count > 0) { for (int i = 0; i < sizes.Count; i++) sizes[i] += extra / children.Count; extra = 0f; }
            float pos = lead[main] + Mathf.Max(0f, extra) * Fraction(main);
            for (int i = 0; i < children.Count; i++)
            {
                RectTransform c = children[i];
                Place(c, main, pos, sizes[i], control[main]);
                pos += sizes[i] + spacing;
                float cs = control[cross] ? (expand[cross] ? inner[cross] : Preferred(c, cross)) : c.sizeDelta[cross];
                Place(c, cross, lead[cross] + (inner[cross] - cs) * Fraction(cross), cs, control[cross]);
            }
            return wanted;
        }
    }


    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { FixedColumnCount, FixedRowCount }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        /// <summary>
        /// The default constraint here is FixedColumnCount with two columns, because this enum
        /// starts at FixedColumnCount; Unity's enum starts at Flexible, which is its default.
        /// </summary>
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;

        public override Vector2 SetLayout()
        {
            var children = rectChildren;
            int n = children.Count;
            Vector2 inner = rectTransform.rect.size - new Vector2(padding.horizontal, padding.vertical);
            int cols = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(n / (float)Math.Max(1, constraintCount))
                : Mathf.FloorToInt((inner.x + spacing.x + 0.001f) / (cellSize.x + spacing.x));
            cols = Math.Max(1, cols);
            int rows = Math.Max(1, Mathf.CeilToInt(n / (float)cols));
            if (startAxis == Axis.Vertical && constraint != Constraint.FixedColumnCount)
            {
                rows = constraint == Constraint.FixedRowCount ? Math.Max(1, constraintCount) : Math.Max(1, Mathf.FloorToInt((inner.y + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
                cols = Math.Max(1, Mathf.CeilToInt(n / (float)rows));
            }
            Vector2 used = new Vector2(cols * cellSize.x + (cols - 1) * spacing.x, rows * cellSize.y + (rows - 1) * spacing.y);
            Vector2 start = new Vector2(padding.left + (inner.x - used.x) * Fraction(0), padding.top + (inner.y - used.y) * Fraction(1));
            for (int i = 0; i < n; i++)
            {
                int col = startAxis == Axis.Horizontal ? i % cols : i / rows, row = startAxis == Axis.Horizontal ? i / cols : i % rows;
                if ((int)startCorner % 2 == 1) col = cols - 1 - col;
                if ((int)startCorner >= 2) row = rows - 1 - row;
                Place(children[i], 0, start.x + col * (cellSize.x + spacing.x), cellSize.x, true);
                Place(children[i], 1, start.y + row * (cellSize.y + spacing.y), cellSize.y, true);
            }
            return used + new Vector2(padding.horizontal, padding.vertical);
        }
    }

    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained }
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
    }

    public static class LayoutRebuilder
    {

        internal static void Rebuild(RectTransform rect)
        {
            if (rect == null) return;
            var group = rect.GetComponent<LayoutGroup>();
            if (group == null || !group.isActiveAndEnabled) return;
            var fitter = rect.GetComponent<ContentSizeFitter>();
            // Any fit mode other than Unconstrained takes the group's wanted size here, so minimum
            // and preferred fitting are not told apart, unlike Unity's MinSize and PreferredSize
            // modes.
            if (fitter != null && fitter.isActiveAndEnabled && (fitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained || fitter.verticalFit != ContentSizeFitter.FitMode.Unconstrained))
            {
                Vector2 wanted = group.SetLayout(), size = rect.sizeDelta;
                if (fitter.horizontalFit != ContentSizeFitter.FitMode.Unconstrained) size.x = wanted.x;
                if (fitter.verticalFit != ContentSizeFitter.FitMode.Unconstrained) size.y = wanted.y;
                rect.sizeDelta = size;
            }
            group.SetLayout();
        }
    }

    /// <summary>
    /// Nothing is clipped by this stub; in Unity, a Mask hides child graphics that lie outside its
    /// own graphic.
    /// </summary>
    public class Mask : UIBehaviour
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }
    }

    public class RectMask2D : UIBehaviour
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }
    }
}
