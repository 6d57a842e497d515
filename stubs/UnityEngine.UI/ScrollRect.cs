// Stand-in for Unity UI's ScrollRect: dragging moves the content inside the viewport (clamped or free), normalized positions computed from the rectangles; no inertia.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
    {
        public enum MovementType { Unrestricted, Elastic }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }

        public RectTransform content;
        [SerializeField] private RectTransform m_Viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity { get; set; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        private RectTransform viewRect => m_Viewport != null ? m_Viewport : (RectTransform)transform;
        private bool dragging;
        private Vector2 lastPointer;

        private Rect ContentInView()
        {
            Rect c = content.rect;
            Vector3 min = viewRect.InverseTransformPoint(content.TransformPoint(new Vector3(c.xMin, c.yMin, 0f)));
            Vector3 max = viewRect.InverseTransformPoint(content.TransformPoint(new Vector3(c.xMax, c.yMax, 0f)));
            return Rect.MinMaxRect(min.x, min.y, max.x, max.y);
        }

        private float GetNormalized(int axis)
        {
            if (content == null) return 0f;
            Rect v = viewRect.rect, c = ContentInView();
            float room = c.size[axis] - v.size[axis];
            if (room <= 0f) return c.min[axis] > v.min[axis] ? 1f : 0f;
            return (v.min[axis] - c.min[axis]) / room;
        }

        public void SetNormalizedPosition(float value, int axis)
        {
            if (content == null) return;
            Rect v = viewRect.rect, c = ContentInView();
            float room = c.size[axis] - v.size[axis];
            float delta = v.min[axis] - value * room - c.min[axis];
            Move(axis == 0 ? new Vector2(delta, 0f) : new Vector2(0f, delta), false);
        }

        public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalizedPosition(value, 0); }
        public Vector2 normalizedPosition { get => new Vector2(GetNormalized(0), GetNormalized(1)); set { SetNormalizedPosition(value.x, 0); SetNormalizedPosition(value.y, 1); } }

        private void Move(Vector2 delta, bool userDrag)
        {
            if (content == null) return;
            if (userDrag) { if (!horizontal) delta.x = 0f; if (!vertical) delta.y = 0f; }
            Vector2 before = normalizedPosition;
            content.anchoredPosition += delta;
            // Elastic movement clamps the content at once here, whereas Unity lets the content
            // pull past the edge while dragging and springs it back over the elasticity time.
            if (movementType != MovementType.Unrestricted)
            {
                Rect v = viewRect.rect, c = ContentInView();
                Vector2 fix = Vector2.zero;
                for (int a = 0; a < 2; a++)
                {
                    if (c.size[a] <= v.size[a]) fix[a] = v.max[a] - c.max[a];
                    else if (c.min[a] > v.min[a]) fix[a] = v.min[a] - c.min[a];
                    else if (c.max[a] < v.max[a]) fix[a] = v.max[a] - c.max[a];
                }
                content.anchoredPosition += fix;
            }
            if (normalizedPosition != before) onValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            dragging = RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out lastPointer);
        }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || !RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out Vector2 local)) return;
            Move(local - lastPointer, true);
            lastPointer = local;
        }
        public virtual void OnEndDrag(PointerEventData eventData) => dragging = false;
    }
}
