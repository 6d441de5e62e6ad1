// Stand-in for the Unity engine: AssetBundle, in a plain format of its own (no real Unity bundles exist here).
// A bundle is the raw bytes of a file or download, with a name. The format it reads: when the bytes are a
// small text manifest (UTF-8, at most 64 KiB, no NUL bytes), each non-blank line is a scene path, e.g.
// "Assets/Scenes/Level2.unity"; GetAllScenePaths returns those lines, and LoadAsset/LoadAllAssets return one
// TextAsset per line (named by the line's file name without extension, its text the line). Any other
// content is a bundle holding nothing: no scene paths, no assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        const int MaxManifestBytes = 64 * 1024;

        [NonSerialized] readonly string[] m_Lines;
        [NonSerialized] readonly List<Object> m_Loaded = new List<Object>();

        AssetBundle() : this("", new byte[0]) { }

        internal AssetBundle(string name, byte[] bytes)
        {
            this.name = name ?? "";
            m_Lines = ReadManifest(bytes ?? new byte[0]);
        }

        /// <summary>The scene paths the manifest lists; an empty array when the bundle is not a manifest.</summary>
        public string[] GetAllScenePaths()
        {
            if (!Usable("GetAllScenePaths")) return new string[0];
            return (string[])m_Lines.Clone();
        }

        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

        /// <summary>The TextAsset of the manifest line whose path, file name, or file name without extension is the name (any case); else null.</summary>
        public Object LoadAsset(string name, Type type)
        {
            if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
            if (type == null) throw new NullReferenceException("The input type cannot be null.");
            if (!Usable("LoadAsset") || !type.IsAssignableFrom(typeof(TextAsset))) return null;
            foreach (string line in m_Lines)
                if (Matches(line, name)) return Make(line);
            return null;
        }

        public Object[] LoadAllAssets()
        {
            if (!Usable("LoadAllAssets")) return new Object[0];
            var all = new Object[m_Lines.Length];
            for (int i = 0; i < all.Length; i++) all[i] = Make(m_Lines[i]);
            return all;
        }

        /// <summary>Ends the bundle (it then compares equal to null); with true, also the assets loaded from it.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (m_Destroyed) return;
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded) o.m_Destroyed = true;
            m_Loaded.Clear();
            m_Destroyed = true;
        }

        // ---- the format ----

        bool Usable(string what)
        {
            if (!m_Destroyed) return true;
            Debug.LogError(what + " called on an AssetBundle that has been unloaded.");
            return false;
        }

        TextAsset Make(string line)
        {
            var asset = new TextAsset(line) { name = Path.GetFileNameWithoutExtension(line) };
            m_Loaded.Add(asset);
            return asset;
        }

        static bool Matches(string line, string name)
        {
            return string.Equals(line, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileName(line), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(line), name, StringComparison.OrdinalIgnoreCase);
        }

        static string[] ReadManifest(byte[] data)
        {
            if (data.Length == 0 || data.Length > MaxManifestBytes || Array.IndexOf(data, (byte)0) >= 0) return new string[0];
            string text;
            try { text = new UTF8Encoding(false, true).GetString(data); }
            catch (ArgumentException) { return new string[0]; }
            var lines = new List<string>();
            foreach (string raw in text.TrimStart('\uFEFF').Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length > 0) lines.Add(line);
            }
            return lines.ToArray();
        }
    }
}
