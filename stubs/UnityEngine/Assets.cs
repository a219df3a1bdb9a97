// Stand-in for Unity's assets: Texture, Texture2D (keeps its pixels), RenderTexture (allocates nothing), Material (a
// property table keyed by Shader.PropertyToID), Shader and Font, with their enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum TextureFormat { ARGB32, RGB24, RGBA32 }
    public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Default, ARGB2101010, DefaultHDR }

    public class Texture : Object
    {
        public int width, height, anisoLevel = 1;
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
        public float mipMapBias;
        public int mipmapCount { get; protected set; } = 1;
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>With a mip chain the count runs down to 1x1, as the engine builds it.</summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            _pixels = new Color[width * height];
            if (mipChain) mipmapCount = (int)Math.Log2(Math.Max(width, height)) + 1;
        }

        /// <summary>
        /// Unity clamps or repeats out-of-range coordinates according to wrapMode. This stub
        /// indexes the flat array directly, so x equal to width on row 0 writes pixel (0, 1), and
        /// an index past either end throws.
        /// </summary>
        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;
        public void SetPixels(Color[] colors) => Array.Copy(colors, _pixels, _pixels.Length);
        /// <summary>
        /// Does nothing here. Unity uploads the pixels to the GPU and by default rebuilds the mip
        /// levels.
        /// </summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public int depth, antiAliasing = 1;
        public RenderTextureFormat format;
        public bool useMipMap, autoGenerateMips = true;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width; this.height = height; this.depth = depth; this.format = format;
        }

        public bool Create() => true;
        public void Release() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        /// <summary>The same id for the same name for the life of the process.</summary>
        public static int PropertyToID(string name)
        {
            lock (Ids) return Ids.TryGetValue(name, out var id) ? id : Ids[name] = Ids.Count + 1;
        }
        /// <summary>
        /// Always makes a new shader with the given name. Unity returns null when no shader of that
        /// name is found.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> _props = new Dictionary<int, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        /// <summary>True once the property has been given a value.</summary>
        public bool HasProperty(string name) => _props.ContainsKey(Shader.PropertyToID(name));
        public void SetTexture(string name, Texture value) => SetTexture(Shader.PropertyToID(name), value);
        public void SetTexture(int id, Texture value) => _props[id] = value;
        public Texture GetTexture(string name) => GetTexture(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => _props.GetValueOrDefault(id) as Texture;
        public void SetFloat(string name, float value) => _props[Shader.PropertyToID(name)] = value;
        public float GetFloat(string name) => _props.GetValueOrDefault(Shader.PropertyToID(name)) is float f ? f : 0f;
    }

    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font { name = fontname };
        /// <summary>No OS fonts exist here.</summary>
        public static string[] GetOSInstalledFontNames() => Array.Empty<string>();
    }
}
