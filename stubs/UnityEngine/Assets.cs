// Stand-in for Unity's assets (Sprite, Texture2D, AudioClip) and Resources: art is not here, so
// every asset is a blank placeholder named after its path. Images are not decoded: a texture
// keeps the bytes it was loaded from.
using System;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        internal byte[] data = new byte[0];
        public int width { get; } = 2;
        public int height { get; } = 2;
        public byte[] EncodeToJPG(int quality) { return data; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D();
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture?.name };
        }
    }

    public sealed class AudioClip : Object { }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }
}
