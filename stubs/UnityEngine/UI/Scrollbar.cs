// Stand-in for the Unity engine: the UI Scrollbar (value 0..1).
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        [SerializeField] float m_Value;

        protected Scrollbar() { }

        /// <summary>The scroll position, kept between 0 and 1.</summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }
}
