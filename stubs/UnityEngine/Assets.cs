// Stand-in for the Unity engine (UnityEngine): plain asset holders, no renderer.
// Resources.Load gives blank placeholders, except TextAssets, which are read from the project's Resources folder,
// and the prefabs that the start program describes in Resources.Prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width, m_height;
        public int width { get { return m_width; } }
        public int height { get { return m_height; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
        internal Texture2D(string name, int width, int height) : this(width, height) { this.name = name; }

        // Nothing is drawn, so the pixels are not kept.
        public void SetPixel(int x, int y, Color color) { }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        // Width and height read from a PNG, GIF or JPEG header; null when the bytes are not such an image.
        internal static (int w, int h)? ImageSize(byte[] b)
        {
            if (b == null || b.Length < 24) return null;
            if (b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return ((b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19], (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23]);
            if (b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
                return (b[6] | (b[7] << 8), b[8] | (b[9] << 8));
            if (b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length && b[i] == 0xFF)
                {
                    int marker = b[i + 1], len = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                        return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
                    i += 2 + len;
                }
                return (64, 64);
            }
            return null;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name; foreach (KeyValuePair<string, object> p in source.m_props) m_props[p.Key] = p.Value; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
        public float GetFloat(string propertyName) { return m_props.TryGetValue(propertyName, out object v) && v is float f ? f : 0f; }
        public void SetColor(string propertyName, Color value) { m_props[propertyName] = value; }
        Color GetColor(string propertyName) { return m_props.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }
        public void SetTexture(string propertyName, Texture value) { m_props[propertyName] = value; }
        Texture GetTexture(string propertyName) { return m_props.TryGetValue(propertyName, out object v) ? v as Texture : null; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_props[propertyName + "_Offset"] = offset; }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; } = new Material();
    }

    public sealed class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        internal TextAsset(string name, byte[] bytes) { this.name = name; m_bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv1 { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml", ".html", ".htm", ".yaml" };

        /// <summary>
        /// Prefab contents, as the project's prefab files held them: path -> fills the loaded (inactive) template with its
        /// components and children. The start program fills it; a prefab not in it loads as an empty template.
        /// </summary>
        public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
        static string s_root;

        // <repo>/Resources: $NUMER0N_RESOURCES if set, else found by walking up from the program to the folder holding Numer0n.sln.
        internal static string Root
        {
            get
            {
                if (s_root != null) return s_root;
                string env = Environment.GetEnvironmentVariable("NUMER0N_RESOURCES");
                if (!string.IsNullOrEmpty(env)) return s_root = env;
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Numer0n.sln"))) return s_root = Path.Combine(d.FullName, "Resources");
                return s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
            }
        }

        static string FindFile(string path, string[] extensions)
        {
            foreach (string ext in extensions)
            {
                string f = Path.Combine(Root, path + ext);
                if (File.Exists(f)) return f;
            }
            return null;
        }

        // Without a type the kind is told by the path: a text file that exists, Font/, Sound/, a prefab, else a texture.
        public static Object Load(string path)
        {
            if (FindFile(path, TextExtensions) != null) return Load(path, typeof(TextAsset));
            string p = path.Replace('\\', '/');
            if (p.StartsWith("Font/", StringComparison.OrdinalIgnoreCase)) return Load(path, typeof(Font));
            if (p.StartsWith("Sound/", StringComparison.OrdinalIgnoreCase)) return Load(path, typeof(AudioClip));
            if (p.EndsWith("Prefab", StringComparison.Ordinal) || p.StartsWith("Prefabs/", StringComparison.OrdinalIgnoreCase)) return Load(path, typeof(GameObject));
            return Load(path, typeof(Texture2D));
        }

        // Texture: 64x64 blank (or the size of <Resources>/<path>.png|.jpg if shipped); GameObject: an inactive template, empty or filled from Prefabs;
        // TextAsset: the shipped file, or null when there is none.
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance ?? typeof(Object);
            if (t == typeof(TextAsset))
            {
                string f = FindFile(path, TextExtensions);
                return f == null ? null : new TextAsset(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(f));
            }
            if (t == typeof(Texture2D) || t == typeof(Texture))
            {
                var size = ImageFileSize(path);
                // Any path loads as a texture here, a 64x64 blank when no image file is shipped,
                // whereas Unity's Resources.Load gives null for an asset that does not exist.
                return new Texture2D(path, size.w, size.h);
            }
            // Fonts, clips and materials are made for any path, shipped or not; Unity gives null
            // for a missing one.
            if (t == typeof(Font)) return new Font { name = path };
            if (t == typeof(AudioClip)) return new AudioClip { name = path };
            if (t == typeof(Material)) return new Material { name = path };
            if (t == typeof(GameObject))
            {
                GameObject template = new GameObject(path, true);
                Action<GameObject> contents;
                // A path with no entry in Prefabs still gives an empty template here; in Unity a
                // prefab that does not exist loads as null.
                if (Prefabs.TryGetValue(path, out contents)) contents(template);
                return template;
            }
            if (t == typeof(Object)) return Load(path);
            return null;
        }

        static (int w, int h) ImageFileSize(string path)
        {
            string f = FindFile(path, new[] { ".png", ".jpg", ".jpeg", ".gif" });
            if (f != null)
            {
                try
                {
                    byte[] head = new byte[64 * 1024];
                    int n;
                    using (FileStream s = File.OpenRead(f)) n = s.Read(head, 0, head.Length);
                    Array.Resize(ref head, n);
                    var size = Texture2D.ImageSize(head);
                    if (size != null) return size.Value;
                }
                catch (IOException) { }
            }
            return (64, 64);
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
