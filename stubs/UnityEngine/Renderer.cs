// Stand-in for the Unity engine: Renderer, MeshRenderer and SkinnedMeshRenderer, kept as state; nothing is drawn.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_SharedMaterials;
        [NonSerialized] Material[] m_Instances;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>The materials as assigned, shared with every renderer that uses them. A renderer given none has the default material.</summary>
        public Material[] sharedMaterials
        {
            get
            {
                if (m_SharedMaterials == null || m_SharedMaterials.Length == 0) m_SharedMaterials = new[] { new Material() };
                return (Material[])m_SharedMaterials.Clone();
            }
            set
            {
                m_SharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
                m_Instances = null;
            }
        }

        public Material sharedMaterial { get { Material[] m = sharedMaterials; return m.Length > 0 ? m[0] : null; } }

        /// <summary>This renderer's own copies of its materials, made on first use, as the engine does.</summary>
        public Material[] materials
        {
            get
            {
                Material[] shared = sharedMaterials;
                if (m_Instances == null || m_Instances.Length != shared.Length)
                {
                    m_Instances = new Material[shared.Length];
                    for (int i = 0; i < shared.Length; i++)
                        m_Instances[i] = shared[i] == null ? null : new Material(shared[i]) { name = shared[i].name + " (Instance)" };
                    m_SharedMaterials = (Material[])m_Instances.Clone();
                }
                return (Material[])m_Instances.Clone();
            }
            set
            {
                sharedMaterials = value;
                m_Instances = value == null ? new Material[0] : (Material[])value.Clone();
            }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set
            {
                Material[] m = materials;
                if (m.Length == 0) m = new Material[1];
                m[0] = value;
                materials = m;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }
}
