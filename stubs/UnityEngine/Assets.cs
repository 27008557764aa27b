// Stand-in for Unity's assets (Sprite, Texture2D, AudioClip ...) and Resources: art is not here,
// so every asset is a blank placeholder named after its path.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        internal byte[] data = new byte[0];
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>Keeps the bytes (no image decoding here); the size stays as given.</summary>
        public bool LoadImage(byte[] bytes) { data = bytes ?? new byte[0]; return true; }
        public void Apply() { }
        public byte[] EncodeToPNG() { return data; }
        public byte[] EncodeToJPG() { return data; }
        public byte[] EncodeToJPG(int quality) { return data; }
        public Color GetPixel(int x, int y) { return Color.white; }
        public void SetPixel(int x, int y, Color c) { }
        public static Texture2D whiteTexture { get { return new Texture2D(2, 2) { name = "white" }; } }
    }

    public class RenderTexture : Texture { }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Sprite() { texture = new Texture2D(); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name };
        }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public sealed class AudioClip : Object { public float length { get { return 1f; } } }
    public class Material : Object { public Color color { get; set; } = Color.white; }
    public sealed class Font : Object { }
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return new GameObject(path);
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path;
            return asset;
        }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static void UnloadUnusedAssets() { }
    }
}
