// Stand-in for the Unity engine: ScrollRect, a scroll view whose normalized position is kept as data (content is not moved).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        // Where the view stands: 0..1 per axis, (0, 1) being the top left (nothing is laid out, so it is kept as is).
        [SerializeField] Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

        protected ScrollRect() { }

        /// <summary>The scroll position, 0..1 per axis: x from left (0) to right (1), y from bottom (0) to top (1).</summary>
        public Vector2 normalizedPosition { get { return m_NormalizedPosition; } set { m_NormalizedPosition = value; } }
    }
}
