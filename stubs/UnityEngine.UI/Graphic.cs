// Stand-in for Unity UI's Graphic, MaskableGraphic, VertexHelper, GraphicRaycaster and CanvasScaler: colour, alpha fades and raycast hits against the RectTransforms.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    internal static class UIUtil
    {
        internal static void EnsureRect(GameObject go)
        {
            if (go != null && !(go.transform is RectTransform)) go.AddComponent(typeof(RectTransform));
        }

        internal static Vector2 NativeSize(object asset)
        {
            if (asset == null) return Vector2.zero;
            var t = asset.GetType();
            if (t.GetProperty("rect")?.GetValue(asset) is Rect r) return r.size;
            object w = t.GetProperty("width")?.GetValue(asset) ?? t.GetField("width")?.GetValue(asset);
            object h = t.GetProperty("height")?.GetValue(asset) ?? t.GetField("height")?.GetValue(asset);
            return w is int wi && h is int hi ? new Vector2(wi, hi) : Vector2.zero;
        }
    }

    public abstract class Graphic : UIBehaviour
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }

        [SerializeField] protected Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set { m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public Vector4 raycastPadding { get; set; }
        public RectTransform rectTransform { get { UIUtil.EnsureRect(gameObject); return (RectTransform)transform; } }
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        /// <summary>
        /// This is the sibling index under the parent, not the canvas-wide draw order Unity takes
        /// from the CanvasRenderer. It is -1 only when no parent has a Canvas.
        /// </summary>
        public int depth => canvas == null ? -1 : transform.GetSiblingIndex();

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        /// <summary>
        /// These are empty here, so nothing is queued for rebuild. Unity's versions mark the
        /// layout, mesh or material for the next canvas update.
        /// </summary>
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();

        // The hit test Unity's raycaster asks each graphic: inside its rectangle (with padding) and seen by raycasts.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
            // Unity's Graphic.Raycast leaves raycastTarget and the rectangle to the raycaster. On
            // its parent walk it also stops at a canvas with overrideSorting and asks every
            // ICanvasRaycastFilter, not only CanvasGroup.
            if (!isActiveAndEnabled || !raycastTarget) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.blocksRaycasts) return false;
                    if (group.ignoreParentGroups) break;
                }
            }
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, sp, eventCamera, out Vector2 local)) return false;
            Rect r = rectTransform.rect;
            Vector4 p = raycastPadding;
            return Rect.MinMaxRect(r.xMin + p.x, r.yMin + p.y, r.xMax - p.z, r.yMax - p.w).Contains(local);
        }

        private int fadeId;
        private void Fade(float duration, bool ignoreTimeScale, System.Action<float> apply)
        {
            int id = ++fadeId;
            if (duration <= 0f || !isActiveAndEnabled) { apply(1f); return; }
            StartCoroutine(Fading(id, duration, ignoreTimeScale, apply));
        }
        private IEnumerator Fading(int id, float duration, bool ignoreTimeScale, System.Action<float> apply)
        {
            for (float t = 0f; t < duration; t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)
            {
                if (id != fadeId) yield break;
                apply(Mathf.Clamp01(t / duration));
                yield return null;
            }
            if (id == fadeId) apply(1f);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class VertexHelper : System.IDisposable
    {
        private readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void Dispose() => Clear();
    }

    public struct UIVertex
    {
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }

        private Canvas canvas => GetComponent<Canvas>() ?? GetComponentInParent<Canvas>();
        public override Camera eventCamera
        {
            get
            {
                Canvas c = canvas;
                return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay || (c.renderMode == RenderMode.ScreenSpaceCamera && c.worldCamera == null) ? null : c.worldCamera ?? Camera.main;
            }
        }
        public override int sortOrderPriority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? canvas.sortingOrder : base.sortOrderPriority;

        // Appends a result for every raycast-target graphic under this canvas that contains the event's screen position, front (last drawn) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Canvas c = canvas;
            if (c == null || !isActiveAndEnabled) return;
            Camera cam = eventCamera;
            var hits = new List<RaycastResult>();
            int order = 0;
            foreach (Graphic g in c.GetComponentsInChildren<Graphic>())
            {
                order++;
                if (g.depth == -1 || !g.Raycast(eventData.position, cam)) continue;
                if (g.GetComponentInParent<Canvas>() != c && g.GetComponentInParent<GraphicRaycaster>() != this) continue;
                // Distance here is the straight line to the pivot. Unity measures along the ray to
                // the graphic's plane, drops hits behind the camera and by default skips reversed
                // graphics.
                hits.Add(new RaycastResult
                {
                    gameObject = g.gameObject, module = this, depth = order, sortingOrder = c.sortingOrder, sortingLayer = c.sortingLayerID,
                    screenPosition = eventData.position, worldPosition = g.transform.position, worldNormal = -g.transform.forward,
                    distance = cam == null ? 0f : Vector3.Distance(cam.transform.position, g.transform.position)
                });
            }
            hits.Reverse();
            for (int i = 0; i < hits.Count; i++) { var h = hits[i]; h.index = resultAppendList.Count; resultAppendList.Add(h); }
        }
    }
}
