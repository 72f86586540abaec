// Stand-in for UnityEngine asset classes (Unity engine): Sprite, Texture, Texture2D, AudioClip,
// Material, TextAsset and ScriptableObject. There is no art here: Resources gives blank placeholders
// named by their path (a TextAsset holds the file's text).
using System.Text;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width => 2;
        public virtual int height => 2;
    }

    public class Texture2D : Texture
    {
        private readonly int m_Width = 2;
        private readonly int m_Height = 2;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        internal Texture2D()
        {
        }

        public override int width => m_Width;
        public override int height => m_Height;
    }

    /// <summary>A blank clip one second long.</summary>
    public class AudioClip : Object
    {
        public float length => 1f;
    }

    public class Material : Object
    {
        public Material()
        {
        }

        public Material(Material source)
        {
            name = source != null ? source.name : "";
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text => Encoding.UTF8.GetString(m_Bytes);
        public byte[] bytes => m_Bytes;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }
}
