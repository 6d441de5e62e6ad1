// Stand-in for the Unity engine: Resources and TextAsset. Text assets come from the output's Resources folder;
// other assets (prefabs, sprites) from what the host registers.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>The folder text assets are read from. Defaults to Resources beside the program.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Set by the host: the asset (prefab, sprite, clip...) it holds for a path and type, or null.</summary>
        public static Func<string, Type, Object> Provider;

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object provided = Provider?.Invoke(path, systemTypeInstance);
            if (provided != null) return provided;
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string candidate in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(candidate) == file)
                    return new TextAsset(File.ReadAllBytes(candidate)) { name = file };
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
