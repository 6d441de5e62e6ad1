// Stand-in for the Unity engine: the UI Slider (value kept between minValue and maxValue).
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [SerializeField] RectTransform m_FillRect;
        [SerializeField] float m_MinValue = 0f;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;

        protected Slider() { }

        /// <summary>The fill's RectTransform.</summary>
        public RectTransform fillRect { get { return m_FillRect; } }

        /// <summary>The lowest value; changing it re-clamps the value.</summary>
        public float minValue
        {
            get { return m_MinValue; }
            set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); }
        }

        /// <summary>The highest value; changing it re-clamps the value.</summary>
        public float maxValue
        {
            get { return m_MaxValue; }
            set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); }
        }

        /// <summary>The value, clamped to minValue..maxValue.</summary>
        public virtual float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        protected virtual void Set(float input) { m_Value = Mathf.Clamp(input, minValue, maxValue); }
    }
}
