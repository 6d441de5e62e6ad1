// Stand-in for the Unity engine: Material, its shader and named properties kept as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        [NonSerialized] Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        [NonSerialized] Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        [NonSerialized] Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        [NonSerialized] Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
        Shader m_Shader;
        int m_RenderQueue = -1;

        internal Material() { name = "Default-Material"; }

        public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            name = source.name;
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
        }

        public Shader shader
        {
            get { return m_Shader ?? (m_Shader = Shader.Find("Standard")); }
            set { m_Shader = value; }
        }

        /// <summary>The queue set on the material, or the shader's own when none is set (-1).</summary>
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value < 0 ? -1 : value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public bool HasProperty(string propertyName)
        {
            return m_Colors.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }

        /// <summary>The colour set under that name; white when none was set.</summary>
        public Color GetColor(string propertyName) { return m_Colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

        public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return m_Floats.TryGetValue(propertyName, out float f) ? f : 0f; }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

        public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return m_Textures.TryGetValue(propertyName, out Texture t) ? t : null; }

        public void SetTextureOffset(string propertyName, Vector2 value) { m_Offsets[propertyName] = value; }
        public Vector2 GetTextureOffset(string propertyName) { return m_Offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureScale(string propertyName, Vector2 value) { m_Scales[propertyName] = value; }
        public Vector2 GetTextureScale(string propertyName) { return m_Scales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one; }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            foreach (var p in mat.m_Colors) m_Colors[p.Key] = p.Value;
            foreach (var p in mat.m_Floats) m_Floats[p.Key] = p.Value;
            foreach (var p in mat.m_Textures) m_Textures[p.Key] = p.Value;
            foreach (var p in mat.m_Offsets) m_Offsets[p.Key] = p.Value;
            foreach (var p in mat.m_Scales) m_Scales[p.Key] = p.Value;
        }
    }
}
