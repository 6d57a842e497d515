// Stand-in for Unity's input module, driven by stand-in-only calls: presses the UI like a finger, sending the pointer events to a given object (handlers found up the parents) as Unity does.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class Pointer
    {
        private static PointerEventData data;
        internal static GameObject over;

        /// <summary>Stand-in only: puts the finger down on the target at a screen position (enter, down, potential drag); false when the target cannot be hit (inactive, under a CanvasGroup that blocks no raycasts, or its raycaster off).</summary>
        public static bool Down(GameObject target, Vector2 position, int pointerId = 0)
        {
            if (data != null) Up(position);
            if (!Hittable(target)) return false;
            var hit = new RaycastResult { gameObject = target, screenPosition = position, worldPosition = target.transform.position, module = target.GetComponentInParent<BaseRaycaster>() };
            data = new PointerEventData(EventSystem.current)
            {
                pointerId = pointerId, position = position, pressPosition = position, delta = Vector2.zero,
                pointerCurrentRaycast = hit, pointerPressRaycast = hit, eligibleForClick = true, clickTime = Time.unscaledTime, clickCount = 1
            };
            Enter(target);
            GameObject press = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = press ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.rawPointerPress = target;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
            if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            return data.pointerPress != null || data.pointerDrag != null;
        }

        /// <summary>Stand-in only: puts the finger down on the target at its own screen position (overlay canvas: its world x, y).</summary>
        public static bool Down(GameObject target) => Down(target, ScreenPosition(target));

        /// <summary>Stand-in only: moves the pressed finger to a screen position (delta set); past the drag threshold it begins the drag, then sends OnDrag.</summary>
        public static void Drag(Vector2 position)
        {
            if (data == null) return;
            data.delta = position - data.position;
            data.position = position;
            var cur = data.pointerCurrentRaycast; cur.screenPosition = position; data.pointerCurrentRaycast = cur;
            if (data.pointerDrag == null) return;
            if (!data.dragging)
            {
                float threshold = EventSystem.current != null ? EventSystem.current.pixelDragThreshold : 10;
                if (data.useDragThreshold && (position - data.pressPosition).sqrMagnitude < threshold * threshold) return;
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                data.dragging = true;
            }
            if (data.pointerPress != data.pointerDrag)
            {
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
                data.eligibleForClick = false;
                data.pointerPress = null;
                data.rawPointerPress = null;
            }
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
        }

        /// <summary>Stand-in only: lifts the finger at a screen position: up on the pressed object, click when still over it, drop and end drag, exit.</summary>
        public static void Up(Vector2 position)
        {
            if (data == null) return;
            if (position != data.position) { data.delta = position - data.position; data.position = position; }
            GameObject current = data.pointerCurrentRaycast.gameObject;
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(current);
            if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
            {
                data.pointerClick = clickHandler;
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
            }
            if (data.pointerDrag != null && data.dragging)
            {
                ExecuteEvents.ExecuteHierarchy(current, data, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            }
            data.eligibleForClick = false;
            data.pointerPress = null;
            data.rawPointerPress = null;
            data.dragging = false;
            data.pointerDrag = null;
            Enter(null);
            data = null;
        }

        /// <summary>Stand-in only: a tap on the target (down then up at the same place); true when a click handler received it.</summary>
        public static bool Click(GameObject target) => Click(target, ScreenPosition(target));

        /// <summary>Stand-in only: a tap on the target at a screen position; true when a click handler received it.</summary>
        public static bool Click(GameObject target, Vector2 position)
        {
            if (!Down(target, position)) { Up(position); return false; }
            bool clicks = data.pointerPress != null && data.pointerPress == ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            Up(position);
            return clicks;
        }

        private static void Enter(GameObject target)
        {
            if (over == target) return;
            if (data != null)
            {
                for (Transform t = over != null ? over.transform : null; t != null; t = t.parent)
                    if (target == null || !target.transform.IsChildOf(t)) ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
                for (Transform t = target != null ? target.transform : null; t != null; t = t.parent)
                    if (over == null || !over.transform.IsChildOf(t)) ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
                data.pointerEnter = target;
            }
            over = target;
        }

        private static bool Hittable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            BaseRaycaster raycaster = target.GetComponentInParent<BaseRaycaster>();
            if (raycaster != null && !raycaster.enabled) return false;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.blocksRaycasts) return false;
                    if (group.ignoreParentGroups) break;
                }
            }
            return true;
        }

        private static Vector2 ScreenPosition(GameObject target)
        {
            Canvas canvas = target.GetComponentInParent<Canvas>();
            Camera cam = canvas != null && canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
            return RectTransformUtility.WorldToScreenPoint(cam, target.transform.position);
        }

        static Pointer() => Engine.ResetAll += () => { data = null; over = null; };
    }
}
