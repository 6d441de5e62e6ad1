// Stand-in for the Unity engine: LayoutGroup and the horizontal/vertical layout groups (settings kept as data; children are not arranged).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        protected LayoutGroup() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;

        protected HorizontalOrVerticalLayoutGroup() { }

        /// <summary>The gap between neighbouring children.</summary>
        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup() { }
    }
}
