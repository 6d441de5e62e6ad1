// Stand-in for the Unity engine: Material, its shader and named properties kept as data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a material's shader, render queue and named colours and texture offsets as plain data.
    /// The copy constructor gives the copy its own dictionaries, so a later SetColor on the copy
    /// leaves the source unchanged.
    /// </summary>
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        [NonSerialized] Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        Shader m_Shader;
        int m_RenderQueue = -1;

        internal Material() { name = "Default-Material"; }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            name = source.name;
            m_Shader = source.m_Shader;
            m_RenderQueue = source.m_RenderQueue;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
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
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

        public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }

        /// <summary>The colour set under that name; white when none was set.</summary>
        public Color GetColor(string propertyName) { return m_Colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

        public void SetTextureOffset(string propertyName, Vector2 value) { m_Offsets[propertyName] = value; }
        public Vector2 GetTextureOffset(string propertyName) { return m_Offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
    }
}
