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
        [SerializeField] protected Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set { m_Color = value; SetVerticesDirty(); } }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public Vector4 raycastPadding { get; set; }
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set { m_Material = value; SetMaterialDirty(); } }
        public virtual Material defaultMaterial => null;
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform { get { UIUtil.EnsureRect(gameObject); return (RectTransform)transform; } }
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public int depth => canvas == null ? -1 : transform.GetSiblingIndex();

        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
        protected virtual void UpdateGeometry() { using var vh = new VertexHelper(); OnPopulateMesh(vh); }

        // The hit test Unity's raycaster asks each graphic: inside its rectangle (with padding) and seen by raycasts.
        public virtual bool Raycast(Vector2 sp, Camera eventCamera)
        {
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

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            Color from = canvasRenderer.GetColor();
            Color to = new Color(useRGB ? targetColor.r : from.r, useRGB ? targetColor.g : from.g, useRGB ? targetColor.b : from.b, useAlpha ? targetColor.a : from.a);
            Fade(duration, ignoreTimeScale, k => canvasRenderer.SetColor(Color.Lerp(from, to, k)));
        }

        // Fades the CanvasRenderer's alpha (not color) to the target over the duration, as Unity does.
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            float from = canvasRenderer.GetAlpha();
            Fade(duration, ignoreTimeScale, k => canvasRenderer.SetAlpha(Mathf.Lerp(from, alpha, k)));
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

    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
        public bool isMaskingGraphic { get; set; }
        public virtual Material GetModifiedMaterial(Material baseMaterial) => baseMaterial;
    }

    public class VertexHelper : System.IDisposable
    {
        private readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();
        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector4 uv0) => verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 });
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (int i in indices) stream.Add(verts[i]); }
        public void Dispose() => Clear();
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }
        internal override void Attach(GameObject go) { base.Attach(go); UIUtil.EnsureRect(go); }

        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }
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

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public ScaleMode uiScaleMode { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
    }
}
