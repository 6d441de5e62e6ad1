// Stand-in for the Unity engine: Graphic and MaskableGraphic, the base of the visible UI components (kept as data).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        protected Graphic() { }

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>Whether the graphic catches pointer events (kept as data: no pointer input is read).</summary>
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
        protected MaskableGraphic() { }
    }
}
