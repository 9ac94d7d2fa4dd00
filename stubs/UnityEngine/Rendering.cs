// Stand-in for the Unity engine's rendering as data, no pixels: Camera, renderers and their bounds, sprites, text, fonts, textures, Canvas.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = new Color(0, 0, 0);
        public RenderTexture targetTexture;
        public static Camera[] allCameras => Object.FindAll<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
        /// <summary>
        /// Rendering does nothing here, so a targetTexture stays as it was, unlike Unity, which
        /// draws the scene into it.
        /// </summary>
        public void Render() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        [NonSerialized] readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();
        public Material() { }
        public Material(Material source) { if (source != null) { color = source.color; foreach (var p in source.floats) floats[p.Key] = p.Value; } }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material sharedMaterialValue;
        [NonSerialized] Material instanceMaterial;

        public Material sharedMaterial { get => sharedMaterialValue; set => sharedMaterialValue = value; }

        public Material material
        {
            // The copy is made once and kept, but sharedMaterial still returns the original,
            // unlike Unity, where sharedMaterial returns the new instance after the first read of
            // material.
            get => instanceMaterial ??= new Material(sharedMaterialValue);
            set { instanceMaterial = value; sharedMaterialValue = value; }
        }

        protected virtual Vector2 LocalSize => Vector2.zero;

        /// <summary>The world box of the local size, turned and scaled with the transform (also while disabled).</summary>
        public Bounds bounds
        {
            get
            {
                var size = LocalSize;
                var t = transform;
                Vector3 a = t.TransformPoint(new Vector3(-size.x / 2, -size.y / 2)), b = t.TransformPoint(new Vector3(size.x / 2, -size.y / 2));
                Vector3 c = t.TransformPoint(new Vector3(-size.x / 2, size.y / 2)), d = t.TransformPoint(new Vector3(size.x / 2, size.y / 2));
                float minX = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), maxX = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
                float minY = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), maxY = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
                return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, t.position.z), new Vector3(maxX - minX, maxY - minY, 0));
            }
        }
    }

    /// <summary>A blank placeholder picture with a size (pixels are world units here).</summary>
    public class Sprite : Object
    {
        public Rect rect;
        public static Sprite Create(string name, float width, float height) => new Sprite { name = name, rect = new Rect(0, 0, width, height) };
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        protected override Vector2 LocalSize => sprite == null ? Vector2.zero : new Vector2(sprite.rect.width, sprite.rect.height);
    }

    public class MeshRenderer : Renderer
    {
        protected override Vector2 LocalSize
        {
            get
            {
                var mesh = GetComponent<TextMesh>();
                if (mesh == null || string.IsNullOrEmpty(mesh.text)) return Vector2.zero;
                float size = (mesh.fontSize > 0 ? mesh.fontSize : 13) * mesh.characterSize;
                int lines = mesh.text.Split('\n').Length;
                return new Vector2(mesh.text.Split('\n').Max(l => l.Length) * size * 0.6f, lines * size);
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
        public Font font;
    }

    public struct CharacterInfo
    {
        public int index;
        public int advance;
    }

    /// <summary>A font with every character, each as wide as 0.6 of the font size.</summary>
    public class Font : Object
    {
        public int fontSize = 50;
        public bool HasCharacter(char c) => true;
        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            info = new CharacterInfo { index = ch, advance = (int)Math.Round(fontSize * 0.6f) };
            return true;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
    }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
    }

    /// <summary>A blank image: ReadPixels reads nothing, EncodeToPNG writes a real PNG of its size.</summary>
    public class Texture2D : Texture
    {
        /// <summary>
        /// The format and mipChain arguments are dropped here, unlike Unity, which keeps the
        /// format; EncodeToPNG always writes the same kind of image whatever format was asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
        public void Apply(bool updateMipmaps = true) { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            WriteInt(header, width); WriteInt(header, height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteInt(Stream s, int v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

        static void Chunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            WriteInt(s, (int)Crc32(body));
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public int antiAliasing = 1;
        public bool autoGenerateMips;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
    }
}
