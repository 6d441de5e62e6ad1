// Stand-in for the Unity engine: CanvasGroup, the alpha and interaction switches of a UI subtree.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        [SerializeField] bool m_IgnoreParentGroups;

        /// <summary>The opacity of the subtree (kept as data).</summary>
        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }

        /// <summary>Whether the Selectables below it take input (when the group is enabled).</summary>
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }

        /// <summary>Whether groups above this one are ignored.</summary>
        public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
    }
}
