// Stand-in for the Unity engine: Graphic and MaskableGraphic, the base of the visible UI components (kept as data).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        protected Graphic() { }

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>Whether the graphic catches pointer events (kept as data: no pointer input is read).</summary>
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }

        /// <summary>The material set on the graphic; null when none was set (the engine would give its default UI material).</summary>
        public virtual Material material { get { return m_Material; } set { m_Material = value; } }

        /// <summary>The object's RectTransform; one replaces a plain Transform on first use.</summary>
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                return rt != null ? rt : gameObject.AddComponent<RectTransform>();
            }
        }

        /// <summary>The nearest Canvas on this object or an active parent; null outside any canvas.</summary>
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] bool m_Maskable = true;

        protected MaskableGraphic() { }

        public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
    }
}
