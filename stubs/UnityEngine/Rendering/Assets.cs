// Stand-in for Unity's rendering assets (Shader, Material, MaterialPropertyBlock, Texture, Texture2D, RenderTexture, Sprite, Graphics, CommandBuffer): plain holders; material properties are kept in dictionaries.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0 }
    public enum TextureWrapMode { Repeat }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly List<string> names = new List<string>();

        private Shader(string name) => this.name = name;
        /// <summary>
        /// Any name gives a new shader, never null, unlike Unity, which returns null when no shader
        /// of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader(name);
        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id)) { id = names.Count + 1; ids[name] = id; names.Add(name); }
            return id;
        }
    }

    /// <summary>Shader values stored by property id; the base of Material's values and of MaterialPropertyBlock.</summary>
    public class PropertyStore
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        internal T Get<T>(int id, T fallback = default) => values.TryGetValue(id, out var v) && v is T t ? t : fallback;
        internal void CopyFrom(PropertyStore other) { values.Clear(); foreach (var p in other.values) values[p.Key] = p.Value; }

        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public float GetFloat(string name) => Get(Shader.PropertyToID(name), 0f);
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int id, Color value) => values[id] = value;
        public Color GetColor(string name) => Get(Shader.PropertyToID(name), Color.white);
        public Color GetColor(int id) => Get(id, Color.white);
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
    }

    public class MaterialPropertyBlock : PropertyStore
    {
    }

    public class Material : Object
    {
        internal readonly PropertyStore props = new PropertyStore();

        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name; }
        public Material(Material source) { name = source.name; shader = source.shader; props.CopyFrom(source.props); }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureScale { get => props.Get(Shader.PropertyToID("_MainTex_Scale"), Vector2.one); set => props.values[Shader.PropertyToID("_MainTex_Scale")] = value; }

        public void SetFloat(string name, float value) => props.SetFloat(name, value);
        public float GetFloat(string name) => props.GetFloat(name);
        public void SetColor(string name, Color value) => props.SetColor(name, value);
        public void SetColor(int id, Color value) => props.SetColor(id, value);
        public Color GetColor(string name) => props.GetColor(name);
        public Color GetColor(int id) => props.GetColor(id);
        public void SetTexture(string name, Texture value) => props.SetTexture(name, value);
        public Texture GetTexture(string name) => props.GetTexture(name);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Format and mipChain are ignored and no pixels are kept, so EncodeToPNG returns an empty
        /// array, unlike Unity, which encodes the texture's pixels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        /// <summary>Reads from RenderTexture.active; nothing is rendered in the stand-in, so there is nothing to copy.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => new byte[0];
        /// <summary>
        /// Any non-null data counts as loaded and the size stays as it was, unlike Unity, which
        /// decodes PNG or JPG data, resizes the texture and returns false for data it cannot
        /// decode.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's bottom-left corner, as Unity keeps it.</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name };
    }

    public static class Graphics
    {
        /// <summary>
        /// Blit and ExecuteCommandBuffer draw nothing in this stub, unlike Unity.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void SetRenderTarget(RenderTexture rt) => RenderTexture.active = rt;
        public static void ExecuteCommandBuffer(Rendering.CommandBuffer buffer) { }
    }
}

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        public void SetRenderTarget(RenderTargetIdentifier rt) { }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public struct RenderTargetIdentifier
    {
        public static implicit operator RenderTargetIdentifier(RenderTexture tex) => default;
    }
}
